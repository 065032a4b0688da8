/*
 * Runs the aiming step for a thrown bomb prop. ShowUI pauses firing, saves the player's bet,
 * raises it to the maximum capped at 300, marks the player as busy and starts the aim animation;
 * after half a second BeginSelect opens the target area and a nine-second countdown. A click on
 * that area casts a ray from the pointer and sends a use-prop request with the hit point, and a
 * ray miss or the countdown running out sends one with a zero position. Each request schedules
 * SafeCheck ten seconds later; OnNBombOver restores the bet, resumes firing and cancels that
 * check, otherwise SafeCheck shows the exit alert.
 */
using Happy_BuYu;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using PokerCommon.Music;
using UnityEngine;
using PokerCommon.Util;
using PokerUtil;

using Happy_BuYu.Game;

public class UI_NbombAim : BY_BasePanel
{    
    private const string TAG = "UI_NbombAim ";
    private const string pfbName = "UI_NbombAim";
    /// <summary>
    /// Set in Awake and cleared in DestroyUI; LoadUI tests it so a second panel is not opened.
    /// </summary>
    public static UI_NbombAim self;

    public UISprite collisionBombArea;
    public UISprite collisionAllArea;
    public UILabel throw_lbl;
    public UITexture mask;
    public UISprite time_spr;

    public GameObject Aim;
    public GameObject Aim_NBomb;
    private GameObject aimBomb;
    /// <summary>
    /// Starts at 10, but BeginSelect always resets it to 9 before the countdown runs.
    /// </summary>
    private int m_iCountTime = 10;
    /// <summary>
    /// Saved in ShowUI and sent back in OnNBombOver, so the raised bet lasts only for the throw.
    /// </summary>
    private int m_iPlayerCurBet = 0;
    TweenScale m_tweenScale_aimBomb;
    TweenAlpha m_tweenAlpha_aimBomb;

    public override void Awake()
    {
        self = this;
        base.Awake();
        aimBomb = TransforUtil.GetBone("aimBomb", gameObject.transform).gameObject;
        Aim = this.transform.Find("Aim").gameObject;
        Aim_NBomb = this.transform.Find("Aim_NBomb").gameObject;
        Aim_NBomb.SetActive(false);

        this.m_tweenScale_aimBomb = Aim_NBomb.GetComponent<TweenScale>();
        this.m_tweenAlpha_aimBomb = Aim_NBomb.GetComponent<TweenAlpha>();
        // Everything but the root object is hidden until ShowUI runs.
        Init();
    }
    public void Init() 
    {
        this.gameObject.SetActive(true);
        this.collisionAllArea.gameObject.SetActive(false);
        this.collisionBombArea.gameObject.SetActive(false);
        this.aimBomb.SetActive(false);
        this.time_spr.gameObject.SetActive(false);
        this.mask.gameObject.SetActive(false);
        throw_lbl.gameObject.SetActive(false);
        throw_lbl.GetComponent<UILabel>().text = TextLib.GetText("alert_413");

        Aim.SetActive(false);
    }

    protected override void OnClick(GameObject go) 
    {
        CPrint.printString(TAG + "OnClick() go=" + go.name);
        // Clicks on anything else are only logged. Cancelling CountTime before HandleBomb keeps
        // the countdown from also reaching OnTimeOn and sending a second request.
        if (go == this.collisionBombArea.gameObject)
        {
            // 投掷核弹
            this.mask.gameObject.SetActive(false);
            this.aimBomb.gameObject.SetActive(false);
            this.collisionAllArea.gameObject.SetActive(false);
            this.collisionBombArea.gameObject.SetActive(false);
            throw_lbl.gameObject.SetActive(false);
            CancelInvoke("CountTime");
            this.time_spr.gameObject.SetActive(false);

            HandleBomb();
            
        }
    }

    public override void HideUI()
    {
        base.HideUI();
    }

    /**
     *	销毁
     */
    public override void DestroyUI() 
    {
        base.DestroyUI();
        self = null;
    }
    /** 显示UI */
    public override void ShowUI(object objEx)
    {
        // A boxed false skips showing, null shows normally, and a non-bool value makes this cast
        // throw.
        if (objEx != null && (bool)objEx == false)
        {
            return;
        }
        base.ShowUI(objEx);


        BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
        MusicManage.PlayMusicByNum("by_support_net", -1);
        InsideMsgUtil.SendInsideMsg("setPauseFire",true,(GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
        m_iPlayerCurBet = myPlay.m_iCurBetValue;

        // The bet is capped at 300, e.g. a maximum of 500 requests 300 while a maximum of 200
        // requests 200.
        uint _value = (uint)myPlay.m_iCurMaxBetValue;
        if (_value > 300) 
        {
            _value = 300;
        }
        myPlay.ChangeBetReq(_value);
        // SafeCheck reads this flag and OnNBombOver clears it.
        myPlay.m_bSupport = true;

        mask.gameObject.SetActive(true);
        aimBomb.SetActive(true);
        collisionAllArea.gameObject.SetActive(true);

        // Resetting before playing makes each show restart both tweens from their first frame.
        this.m_tweenScale_aimBomb.ResetToBeginning();
        this.m_tweenScale_aimBomb.PlayForward();

        this.m_tweenAlpha_aimBomb.ResetToBeginning();
        this.m_tweenAlpha_aimBomb.PlayForward();

        Invoke("BeginSelect", 0.5f);
    }
    private void HandleBomb()
    {
       
        // Aims from the current pointer position; if the ray hits nothing the zero-position drop
        // of OnTimeOn is sent instead.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        if (!Physics.Raycast(ray, out hitInfo))
        {
            OnTimeOn();
            return;
        }
        CPrint.printVector3(hitInfo.point, TAG + "核弹的掉落点");

        UsePropReq _request = new UsePropReq();
        _request.iPropID = 368;
        // The table number goes into the upper four bits of the byte, e.g. 3 becomes 48.
        _request.cPosResult = (byte)(GDUtil.myPlay.m_iTableNumExtra << 4);
        // Positions travel in hundredths of a world unit, e.g. x = 1.234 is sent as 123, which
        // limits them to about ±327 units in a short.
        _request.sExtraDataA = (short)(hitInfo.point.x * 100);
        _request.sExtraDataB = (short)(hitInfo.point.z * 100);
        DispatcherUtil.SendMsg(MsgType.ClickUseProp, _request, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);

        // If OnNBombOver has not run within 10 seconds, SafeCheck raises the exit alert.
        Invoke("SafeCheck", 10);
    }
   
    public void OnNBombOver() 
    {
        BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
        myPlay.m_bSupport = false;
        myPlay.ChangeBetReq((uint)m_iPlayerCurBet);
        InsideMsgUtil.SendInsideMsg("setPauseFire", false, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);

        aimBomb.SetActive(false);

        // Cancelling here stops the pending SafeCheck from showing the alert after a normal
        // finish.
        CancelInvoke("SafeCheck");
    }
    private void BeginSelect()
    {
        CancelInvoke("BeginSelect");

        // Trace: 9 is shown at once, CountTime ticks after 1 second and then every second, 8 down
        // to 1 are shown, and the ninth tick reaches 0 and calls OnTimeOn.
        this.m_iCountTime = 9;
        GameTools.SetPicUISprite(this.time_spr, "by_fight_bosscoming_bei_num_" + this.m_iCountTime);
        InvokeRepeating("CountTime", 1, 1);
        this.collisionBombArea.gameObject.SetActive(true);
        throw_lbl.gameObject.SetActive(true);
        this.time_spr.gameObject.SetActive(true);
    }
    private void CountTime() 
    {
        this.m_iCountTime--;
        if (this.m_iCountTime <= 0)
        {
            CancelInvoke("CountTime");
            OnTimeOn();
        }
        else
        {
            GameTools.SetPicUISprite(this.time_spr, "by_fight_bosscoming_bei_num_" + this.m_iCountTime);
        }

    }
    /// <summary>
    /// Also reached when HandleBomb's ray misses; either way a zero position is sent.
    /// </summary>
    private void OnTimeOn() 
    {
        this.time_spr.gameObject.SetActive(false);
        mask.gameObject.SetActive(false);
        aimBomb.gameObject.SetActive(false);
        this.collisionAllArea.gameObject.SetActive(false);
        this.collisionBombArea.gameObject.SetActive(false);
        throw_lbl.gameObject.SetActive(false);


        UsePropReq _request = new UsePropReq();
        _request.iPropID = 368;
        _request.cPosResult = (byte)(GDUtil.myPlay.m_iTableNumExtra << 4);
        _request.sExtraDataA = 0;
        _request.sExtraDataB = 0;
        DispatcherUtil.SendMsg(MsgType.ClickUseProp, _request, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);

        Invoke("SafeCheck", 10);
    }

    /// <summary>
    /// The two aim objects are shown one at a time; this call shows the pointer aim and returns it.
    /// </summary>
    public GameObject GetMouseAim() 
    {
        Aim_NBomb.SetActive(false);
        Aim.SetActive(true);

        return Aim;
    }
    public GameObject GetBombAim()
    {
        Aim.SetActive(false);
        Aim_NBomb.SetActive(true);

        return Aim_NBomb;
    }

    //======================功能函数============================
    private void SafeCheck()
    {
        // It runs once; the exit alert appears only if m_bSupport is still set, meaning
        // OnNBombOver never came.
        CancelInvoke("SafeCheck");

        BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
        if (myPlay.m_bSupport)
        {
            BY_AlertPanel.m_instance.DisplayExitGame(TextLib.GetText("alert_061"), null, true);
        }
    }

    public static void LoadUI() 
    {
        if (self != null) return;
        UIManager.OpenUI("5004", false);
    }
}
