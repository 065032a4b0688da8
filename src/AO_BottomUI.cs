/*
 * Runs the bottom skill bar and the HP and anger gauges. Start looks up four buttons in the order
 * frozen, lock, violent, more. It pairs each with its AO_Param skill, and hides or shows the mask,
 * lock icon and anger cost by whether the skill is open. OnClick spends anger, sets AO_SpecialUse
 * flags, starts the slot's TweenAlpha and schedules an Invoke of the matching Un* method to undo
 * the skill. Update copies each label's alpha into its mask's fill and maps the ripple animation
 * times onto the bubbles and the anger bar. ReduceHP and ChangeAnger seek those animations and
 * schedule their stops.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using System.Collections.Generic;

/// <summary>
/// 底部UI.
/// </summary>
public class AO_BottomUI : MonoBehaviour
{
    private const string TAG = "AO_BottomUI ";

    /// <summary>
    /// Assigned in Awake, so other scripts reach whichever instance woke last.
    /// </summary>
    public static AO_BottomUI self;

    private Transform tm_bottom;

    private GameObject btn_1_frozen;
    private GameObject btn_2_lock;
    private GameObject btn_3_violent;
    private GameObject btn_4_more;
    /// <summary>
    /// Every array below is indexed 0 to 3 in the same order as btn_Arr and is filled in Start, so
    /// any slot index means the same skill across all of them.
    /// </summary>
    private GameObject[] btn_Arr=new GameObject[4];
    private BoxCollider[] box_btnArr = new BoxCollider[4];

    /// <summary>
    /// The mask covers a button while its skill is locked, running or short of anger; clicks on it
    /// reach OnClick through the same branch as the button.
    /// </summary>
    private UISprite[] spr_MaskArr=new UISprite[4];
    private BoxCollider[] box_maskArr=new BoxCollider[4];
    private UILabel[] lab_Arr=new UILabel[4];
    /// <summary>
    /// Each tween's enabled flag also serves as the slot's running marker: CheckAngerIsEnough skips
    /// enabled slots and PauseSkillTime freezes them.
    /// </summary>
    private TweenAlpha[] tw_AlphaArr=new TweenAlpha[4];

    private GameObject[] spr_LockArr = new GameObject[4];
    private GameObject[] spr_angerArr = new GameObject[4];

    private AO_Skill[] ao_skillArr=new AO_Skill[4];

    //血量
    private UILabel lab_hpValue;      //血量值


    private GameObject eff_red;
    private UISprite spr_hp;                  //血量血条
    private ParticleSystem ps_paopao;         //血条气泡特效
    private Animation shuiwenHP_Anim;         //血量水纹动画
    private AnimationState animState_hp;      //水纹动画组件
    /// <summary>
    /// Both hp values are fractions of HP lost, 0 to 1, used directly as ripple animation time;
    /// Start resets both to 0 whatever the inspector holds.
    /// </summary>
    public float hp_start = 0;                //水纹动画 播放开始点
    public float hp_end = 0.2f;               //水纹动画 播放结束点

    //怒气
    private UILabel lab_angerValue;   //怒气值

    private GameObject eff_blue;              //蓝色特效                             
    [HideInInspector]
    public UISprite spr_anger;                //怒气血条
    private ParticleSystem ps_paopao_anger;   //气泡特效
    private Material ps_paopao_m_anger;       //特效材质
    private Animation shuiwenAnger_Anim;      //怒气水纹动画
    private AnimationState animState_anger;   //水纹动画组件
    /// <summary>
    /// Anger fractions count the missing share, so 1 means an empty bar; Start sets both to 1.
    /// </summary>
    public float anger_start = 1f;            //水纹动画 播放开始点
    public float anger_end = 0.2f;            //水纹动画 播放结束点
    /// <summary>
    /// Holds the missing fraction reached by the last ChangeAnger, so the next call starts from it.
    /// </summary>
    private float anger_cur = 1f;             //当前怒气空缺比例

    public AO_PaoPaoAnim paopaoAnim_hp;

    public List<int> changeHPList = new List<int>();
    public List<int> changeAngerList = new List<int>();


    /// <summary>
    /// Per-slot tween state recorded by PauseSkillTime(true) and written back by
    /// PauseSkillTime(false).
    /// </summary>
    public bool[] rememerLastBtn_stateArr = new bool[4];

    /// <summary>
    /// The two value labels are found in Awake, so SetGunHp and SetGunAnger already work before
    /// Start runs.
    /// </summary>
    void Awake()
    {
        self = this;
        lab_hpValue = transform.FindChild("tf_bottom/spr_hp/lab_hpValue").GetComponent<UILabel>();
        lab_angerValue = transform.FindChild("tf_bottom/spr_anger/lab_angerValue").GetComponent<UILabel>();
    }

    // Use this for initialization
    void Start()
    {
        tm_bottom = transform.FindChild("tf_bottom");
        btn_1_frozen = tm_bottom.FindChild("btn_1_frozen").gameObject;
        btn_2_lock = tm_bottom.FindChild("btn_2_lock").gameObject;
        btn_3_violent = tm_bottom.FindChild("btn_3_violent").gameObject;
        btn_4_more = tm_bottom.FindChild("btn_4_more").gameObject;
        AO_Tools.AddClick(btn_1_frozen, OnClick);
        AO_Tools.AddClick(btn_2_lock, OnClick);
        AO_Tools.AddClick(btn_3_violent, OnClick);
        AO_Tools.AddClick(btn_4_more, OnClick);
        btn_Arr[0]=btn_1_frozen;
        btn_Arr[1] = btn_2_lock;
        btn_Arr[2] = btn_3_violent;
        btn_Arr[3] = btn_4_more;

        ao_skillArr[0] = AO_Param.skill_frozen;
        ao_skillArr[1] = AO_Param.skill_lock;
        ao_skillArr[2] = AO_Param.skill_violent;
        ao_skillArr[3] = AO_Param.skill_more;
        for (int i = 0; i < btn_Arr.Length; i++)
        {
            // A skill counts as open when its condition string is null or empty; otherwise that
            // string is the tip shown on click.
            bool isUnLocked = string.IsNullOrEmpty(ao_skillArr[i].GetOpenConditionStr());

            box_btnArr[i] = btn_Arr[i].GetComponent<BoxCollider>();

            spr_MaskArr[i] = btn_Arr[i].transform.Find("mask").GetComponent<UISprite>();                                     
            box_maskArr[i] = spr_MaskArr[i].GetComponent<BoxCollider>();
            AO_Tools.AddClick(spr_MaskArr[i].gameObject, OnClick);
            // Locked skills show the mask and lock icon and hide the anger cost; open skills the
            // reverse.
            spr_MaskArr[i].gameObject.SetActive(!isUnLocked);

            lab_Arr[i] = spr_MaskArr[i].transform.FindChild("Label").GetComponent<UILabel>();
            tw_AlphaArr[i] = lab_Arr[i].GetComponent<TweenAlpha>();
            // The tween lasts as long as the skill, so the label fade and the mask fill span the
            // skill's active time.
            tw_AlphaArr[i].duration = ao_skillArr[i].GetFloatCurTime();
            // Left disabled until OnClick restarts it with PlayForward.
            tw_AlphaArr[i].enabled = false;

            spr_LockArr[i] = btn_Arr[i].transform.Find("spr_lock").gameObject;
            spr_LockArr[i].SetActive(!isUnLocked);                         
            spr_angerArr[i] = btn_Arr[i].transform.Find("spr_anger").gameObject;
            spr_angerArr[i].SetActive(isUnLocked);
            spr_angerArr[i].transform.FindChild("lab_anger").GetComponent<UILabel>().text = ao_skillArr[i].anger.ToString();
        }
        //——————————————————————    血量 相关  ——————————————————————
        eff_red = tm_bottom.FindChild("spr_hp/eff_red").gameObject;
        spr_hp = tm_bottom.FindChild("spr_hp/spr_hp").GetComponent<UISprite>();
        shuiwenHP_Anim = tm_bottom.FindChild("spr_hp/eff_red/shuiwen").GetComponent<Animation>();
        ps_paopao = tm_bottom.FindChild("spr_hp/eff_red/paopao").GetComponent<ParticleSystem>();
        // The state is kept so its time can be set directly and read each frame in Update.
        animState_hp = shuiwenHP_Anim["eff_game_nlc_shuiwen_left"];
        hp_start = 0;
        hp_end = 0;

        eff_blue = tm_bottom.FindChild("spr_anger/eff_blue").gameObject;
        spr_anger = tm_bottom.FindChild("spr_anger/spr_anger").GetComponent<UISprite>();
        shuiwenAnger_Anim = tm_bottom.FindChild("spr_anger/eff_blue/shuiwen").GetComponent<Animation>();
        ps_paopao_anger = tm_bottom.FindChild("spr_anger/eff_blue/paopao").GetComponent<ParticleSystem>();
        animState_anger = shuiwenAnger_Anim["eff_game_nlc_shuiwen_right"];
        ps_paopao_m_anger = ps_paopao_anger.renderer.material;
        // Anger starts as fully missing, matching anger_cur.
        anger_start = 1f;
        anger_end = 1f;
        paopaoAnim_hp = tm_bottom.FindChild("spr_hp/eff_red/paopao").GetComponent<AO_PaoPaoAnim>();


        // Default arguments refresh every open, idle slot from the current anger.
        CheckAngerIsEnough();
    }

    // 血量血条水纹播放
    public void ReduceHP()
    {
        // hp_end becomes the fraction of HP lost; with gunHpMax 100 and gunHp 75 it is 0.25, and
        // from a previous end of 0 the stop is scheduled 0.25 s later. CancelInvoke keeps only the
        // latest stop pending.
        shuiwenHP_Anim.gameObject.SetActive(true);
        hp_start = hp_end;
        hp_end = (float)(AO_Param.gunHpMax - AO_GameMain.self.gunHp) / (float)AO_Param.gunHpMax;
        animState_hp.time = hp_end;
        shuiwenHP_Anim.Play("eff_game_nlc_shuiwen_left");

        CancelInvoke("StopAnim");
        Invoke("StopAnim", hp_end - hp_start);


    }

    /// <summary>
    /// 停止播放水波动画
    /// </summary>
    public void StopAnim()
    {
        // The red effect is hidden only once HP is 0 or below; otherwise it stays visible between
        // hits.
        shuiwenHP_Anim.Stop();

        if (AO_GameMain.self.gunHp <= 0)
        {
            eff_red.SetActive(false);
        }
    }

    public void SetGunHp()
    {
        // Text comes from the "alert_133" entry filled with the current gun HP.
        lab_hpValue.text = TextLib.GetText("alert_133", AO_GameMain.self.gunHp.ToString());
    }

    // 怒气血条播放（蓝色）
    public void ChangeAnger(int value)
    {
        // value above 0 is a gain; zero or less takes the spending branch. The stop delay is
        // always the same span the time has to cover.
        eff_blue.SetActive(true);
        shuiwenAnger_Anim.gameObject.SetActive(true);
        shuiwenAnger_Anim.Play("eff_game_nlc_shuiwen_right");
        //设置时间，里面给的时间是0-1;
        if (value > 0)
        {
            // Gain example with max 100, anger 0 to 40: end becomes the old 1, start 0.6, time is
            // set to 1 and speed made negative, so it runs back toward 0.6; Update turns that into
            // a fill rising from 0 to 0.4, stopped after 0.4.
            anger_end = anger_cur;
            anger_start = (float)(AO_Param.angerValueMax - AO_GameMain.self.curAngerValue) / (float)AO_Param.angerValueMax;
            anger_cur = anger_start;
            animState_anger.time = anger_end;

            if (animState_anger.speed > 0) { animState_anger.speed = -animState_anger.speed; }
            CancelInvoke("StopAnim_anger");
            Invoke("StopAnim_anger", anger_end - anger_start);
        }
        else
        {
            // Spend example from 40 to 10: start 0.6, end 0.9, time 0.6 with positive speed, so
            // the fill falls from 0.4 to 0.1 and stops after 0.3.
            anger_start = anger_cur;
            anger_end = (float)(AO_Param.angerValueMax - AO_GameMain.self.curAngerValue) / (float)AO_Param.angerValueMax;
            anger_cur = anger_end;
            animState_anger.time = anger_start;
            if (animState_anger.speed < 0) { animState_anger.speed = -animState_anger.speed; }
            CancelInvoke("StopAnim_anger");
            Invoke("StopAnim_anger", anger_end - anger_start);
        }

    }

    public void StopAnim_anger()
    {
        // At zero anger the blue effect is hidden; at full anger only the ripple object is hidden,
        // leaving the full bar.
        shuiwenAnger_Anim.Stop();
        if (AO_GameMain.self.curAngerValue <= 0)
        {
            eff_blue.SetActive(false);
        }
        else if (AO_GameMain.self.curAngerValue >= AO_Param.angerValueMax)
        {
            shuiwenAnger_Anim.gameObject.SetActive(false);
        }
    }

    public void SetGunAnger()
    {
        // Shown as current/max, for example "40/100".
        lab_angerValue.text = AO_GameMain.self.curAngerValue + "/" + AO_Param.angerValueMax;
    }


    /// <summary>
    /// Each branch follows the same order: open-condition tip, anger check with the "alert_005"
    /// tip, anger deduction, effect, then an undo timer. The timer is cancelled first, so a repeat
    /// click restarts it. After that the tween restarts, the button collider is disabled and the
    /// mask collider enabled.
    /// </summary>
    void OnClick(GameObject go)
    {
        //冰冻
        if (btn_1_frozen == go || spr_MaskArr[0].gameObject == go)
        {
            string openStr = AO_Param.skill_frozen.GetOpenConditionStr();
            if (!string.IsNullOrEmpty(openStr))
            {
                Happy_BuYu.Lobby.BY_LbTipsPanel.self.DisplayMainTips(openStr);
                return;
            }
            if (AO_GameMain.self.curAngerValue < AO_Param.skill_frozen.anger)
            {
                Happy_BuYu.Lobby.BY_LbTipsPanel.self.DisplayMainTips(TextLib.GetText("alert_005", AO_Param.skill_frozen.anger));
                return;
            }
            AO_GameMain.self.ChangeAnger(-AO_Param.skill_frozen.anger);
            AO_SpecialUse.self.Frozen();
            CancelInvoke("Unfreeze");
            Invoke("Unfreeze", AO_Param.skill_frozen.GetFloatCurTime());
            tw_AlphaArr[0].ResetToBeginning();
            tw_AlphaArr[0].PlayForward();

            box_btnArr[0].enabled = false;
            box_maskArr[0].enabled = true;

            spr_MaskArr[0].gameObject.SetActive(true);

        }
        //锁定
        else if (btn_2_lock == go || spr_MaskArr[1].gameObject == go)
        {
            string openStr = AO_Param.skill_lock.GetOpenConditionStr();
            if (!string.IsNullOrEmpty(openStr))
            {
                Happy_BuYu.Lobby.BY_LbTipsPanel.self.DisplayMainTips(openStr);
                return;
            }
            // Lock is silently refused while violent or more-gun is active, since both already set
            // isLocking themselves.
            if (AO_SpecialUse.self.isViolent || AO_SpecialUse.self.isMoreGun)//当前已经处于 暴力射击状态
            {
                return;
            }
            if (AO_GameMain.self.curAngerValue < AO_Param.skill_lock.anger)
            {
                Happy_BuYu.Lobby.BY_LbTipsPanel.self.DisplayMainTips(TextLib.GetText("alert_005", AO_Param.skill_lock.anger));
                return;
            }
            AO_GameMain.self.ChangeAnger(-AO_Param.skill_lock.anger);

            // One bullet per shot while locked.
            AO_SpecialUse.self.moreGun_count = 1;//技能一发射一发
            AO_SpecialUse.self.isLocking = true;
            CancelInvoke("UnLock");
            Invoke("UnLock", AO_Param.skill_lock.GetFloatCurTime());
            tw_AlphaArr[1].ResetToBeginning();
            tw_AlphaArr[1].PlayForward();

            box_btnArr[1].enabled = false;
            box_maskArr[1].enabled = true;

            spr_MaskArr[1].gameObject.SetActive(true);

        }
        //暴力射击
        else if (btn_3_violent == go || spr_MaskArr[2].gameObject == go)
        {

            string openStr = AO_Param.skill_violent.GetOpenConditionStr();
            if (!string.IsNullOrEmpty(openStr))
            {
                Happy_BuYu.Lobby.BY_LbTipsPanel.self.DisplayMainTips(openStr);
                return;
            }
            if (AO_GameMain.self.curAngerValue < AO_Param.skill_violent.anger)
            {
                Happy_BuYu.Lobby.BY_LbTipsPanel.self.DisplayMainTips(TextLib.GetText("alert_005", AO_Param.skill_violent.anger));
                return;
            }
            AO_GameMain.self.ChangeAnger(-AO_Param.skill_violent.anger);

            AO_SpecialUse.self.moreGun_count = 1;//技能一发射一发
            // Stacked on an active more-gun, violent keeps three bullets.
            if (AO_SpecialUse.self.isMoreGun)//与双枪叠加
            {
                AO_SpecialUse.self.moreGun_count = 3;
            }
            // isLocking is raised here as well so firing is automatic during violent.
            AO_SpecialUse.self.isLocking = true;//让他可以自动发射


            AO_SpecialUse.self.isViolent = true;
            AO_GameMain.self.gunEff_Violent.SetActive(true);
            //卸载上一次进来的定时器方法
            CancelInvoke("UnLock");
            // The pending UnLock from an earlier lock cast is dropped above because UnViolent
            // restores the lock slot itself.
            CancelInvoke("UnViolent");
            Invoke("UnViolent", AO_Param.skill_violent.GetFloatCurTime());
            tw_AlphaArr[2].ResetToBeginning();
            tw_AlphaArr[2].PlayForward();

            box_btnArr[2].enabled = false;
            box_maskArr[2].enabled = true;

            spr_MaskArr[2].gameObject.SetActive(true);
        }
        //隐身
        else if (btn_4_more == go || spr_MaskArr[3].gameObject == go)
        {

            string openStr = AO_Param.skill_more.GetOpenConditionStr();
            if (!string.IsNullOrEmpty(openStr))
            {
                Happy_BuYu.Lobby.BY_LbTipsPanel.self.DisplayMainTips(openStr);
                return;
            }
            if (AO_GameMain.self.curAngerValue < AO_Param.skill_more.anger)
            {
                Happy_BuYu.Lobby.BY_LbTipsPanel.self.DisplayMainTips(TextLib.GetText("alert_005", AO_Param.skill_more.anger));
                return;
            }
            AO_GameMain.self.ChangeAnger(-AO_Param.skill_more.anger);

            // More-gun fires three bullets and also turns on automatic firing through isLocking.
            AO_SpecialUse.self.moreGun_count = 3;
            AO_SpecialUse.self.isMoreGun = true;
            AO_SpecialUse.self.isLocking = true;//让他可以自动发射
            AO_Gun.ShowMoreGun();
            //卸载上一次进来的定时器方法
            CancelInvoke("UnLock");
            // As with violent, UnMore takes over restoring the lock slot, so any pending UnLock
            // was cancelled above.
            CancelInvoke("UnMore");
            Invoke("UnMore", AO_Param.skill_more.GetFloatCurTime());
            tw_AlphaArr[3].ResetToBeginning();
            tw_AlphaArr[3].PlayForward();

            box_btnArr[3].enabled = false;
            box_maskArr[3].enabled = true;

            spr_MaskArr[3].gameObject.SetActive(true);
        }

    }




    // Update is called once per frame
    void Update()
    {
        // Drives AO_SpecialUse each frame once it exists; AO_OperationUI.Update makes the same
        // call.
        if (AO_SpecialUse.self != null)
        {
            AO_SpecialUse.self.Update_SpecialUse();
        }

        for (int i = 0; i < spr_MaskArr.Length; i++)
        {
            if (spr_MaskArr[i].gameObject.activeSelf)
            {
                // The mask fill tracks the tweening label alpha; hidden masks are not updated.
                spr_MaskArr[i].fillAmount = lab_Arr[i].alpha;
            }
        }

        if (animState_hp.time > 0)
        {
            // Bubble height shrinks as HP is lost: tex_MaxY 200 at time 0.25 gives 200 * 0.75 -
            // 100 = 50.
            paopaoAnim_hp.tex_CurY = (int)(paopaoAnim_hp.tex_MaxY * (1f - animState_hp.time) - paopaoAnim_hp.tex_MaxY / 2);
        }

        if (animState_anger.time > 0)
        {
            // Time 0.6 gives a fill of 0.4; at time 0 the fill is left as it was.
            spr_anger.fillAmount = 1 - animState_anger.time;
        }


    }

    public void Unfreeze()
    {
        // The collider and mask are restored first, then only slot 0 is re-checked, which re-shows
        // the mask if anger is short unless its tween is still enabled.
        box_btnArr[0].enabled = true;
        box_maskArr[0].enabled = false;

        spr_MaskArr[0].gameObject.SetActive(false);

        CheckAngerIsEnough(true, 0);
    }
    public void UnLock()
    {
        // The lock is not cleared here; isPrepareUpLock is raised instead.
        AO_SpecialUse.self.isPrepareUpLock = true;

        box_btnArr[1].enabled = true;
        box_maskArr[1].enabled = false;

        spr_MaskArr[1].gameObject.SetActive(false);
        CheckAngerIsEnough(true, 1);
    }

    /// <summary>
    /// 卸载暴力射击
    /// </summary>
    public void UnViolent()
    {
        // isPrepareUpLock is left alone while more-gun is still active, because that skill also
        // relies on isLocking.
        if (!AO_SpecialUse.self.isMoreGun)//没有在使用更多
        {
            AO_SpecialUse.self.isPrepareUpLock = true;
        }
        AO_SpecialUse.self.isViolent = false;
        AO_GameMain.self.gunEff_Violent.SetActive(false);

        box_btnArr[2].enabled = true;
        box_maskArr[2].enabled = false;

        spr_MaskArr[2].gameObject.SetActive(false);

        // The lock slot is restored as well, since the violent branch cancelled any pending
        // UnLock.
        box_btnArr[1].enabled = true;
        box_maskArr[1].enabled = false;

        spr_MaskArr[1].gameObject.SetActive(false);


        CheckAngerIsEnough(true, 2);
        CheckAngerIsEnough(true, 1);
    }
    /// <summary>
    /// 卸载更多（隐身）
    /// </summary>
    public void UnMore()
    {
        // Mirrors UnViolent: isPrepareUpLock is raised only if violent is no longer active.
        if (!AO_SpecialUse.self.isViolent)//没有使用暴力状态
        {
            AO_SpecialUse.self.isPrepareUpLock = true;
        }
        AO_SpecialUse.self.isMoreGun = false;
        AO_Gun.HideMoreGun();

        box_btnArr[3].enabled = true;
        box_maskArr[3].enabled = false;

        spr_MaskArr[3].gameObject.SetActive(false);

        // The lock slot is restored here for the same reason as in UnViolent.
        box_btnArr[1].enabled = true;
        box_maskArr[1].enabled = false;

        spr_MaskArr[1].gameObject.SetActive(false);


        CheckAngerIsEnough(true, 3);
        CheckAngerIsEnough(true, 1);
    }


    /// <summary>
    /// Unfreeze and UnLock run for every open skill whether active or not; violent and more-gun are
    /// undone only while active.
    /// </summary>
    public void OverStopSkill()
    {
        if (string.IsNullOrEmpty(AO_Param.skill_frozen.GetOpenConditionStr()))
        {
            Unfreeze();
        }
        if (string.IsNullOrEmpty(AO_Param.skill_lock.GetOpenConditionStr()))
        {
            UnLock();
        }
        if (AO_SpecialUse.self.isViolent)
        {
            UnViolent();
        }
        if (AO_SpecialUse.self.isMoreGun)
        {
            UnMore();
        }
    }
    /// <summary>
    /// 检查技能是否激活，并且技能按钮是否激活
    /// </summary>
    public void CheckAngerIsEnough(bool isSetOne =false,int index=-1)
    {
        // Locked slots and slots with an enabled tween are skipped. With isSetOne, only the slot
        // at index is updated. Example: cost 30 and anger 20 shows the mask with label alpha 1,
        // which Update turns into a full fill.
        for (int i = 0; i < ao_skillArr.Length; i++)
        {
            if (!string.IsNullOrEmpty(ao_skillArr[i].GetOpenConditionStr()))
            {
                continue;
            }
            else if (tw_AlphaArr[i].enabled)//当前怒气图标已经激活了  不需要修改其
            {
                continue;
            }
            else
            {
                if (!isSetOne||i==index)
                {
                    bool isEnough = ao_skillArr[i].anger <= AO_GameMain.self.curAngerValue;
                    spr_MaskArr[i].gameObject.SetActive(!isEnough);
                    box_maskArr[i].gameObject.SetActive(!isEnough);
                    lab_Arr[i].alpha = isEnough ? 0 : 1;
                }                                    
            }
           
        }
    }

    /// <summary>
    /// 暂停渔场技能时间  解决渔场结算过程的 technique暂停显示问题 2015.8.20
    /// </summary>
    /// <param name="isPause"></param>
    public void PauseSkillTime(bool isPause)
    {
        // Pausing disables running tweens and records them; resuming writes each recorded state
        // back, whether or not that slot was recorded in this pause.
        for (int i = 0; i < tw_AlphaArr.Length; i++)
        {
            if (isPause)
            {
                if (tw_AlphaArr[i].enabled)
                {
                    rememerLastBtn_stateArr[i] = tw_AlphaArr[i].enabled;
                    tw_AlphaArr[i].enabled = false;
                }
            }
            else
            {
                tw_AlphaArr[i].enabled = rememerLastBtn_stateArr[i];               
            }
        }
    }







}
