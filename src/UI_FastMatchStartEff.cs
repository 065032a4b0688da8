/*
 * Plays the fast-match opening effect and, in a fast-match room, performs the delayed sit-down.
 * ShowUI plays "readygo_321" 0.3 s after showing and "readygo_go" 3 s after that. It also takes
 * instanced glow materials and skins them when isReadFromLib is set. Five seconds after showing,
 * InvokeOnSitDown marks the table, sends the sit-down request, starts the ranking countdown and
 * hides this panel.
 */
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.BaseBusiness;
using PokerCommon.Music;
using PokerCommon.Util;
using UnityEngine;

/**
 * FastMatchStartEff
 * 
 * Description：
 * 快速比赛进入游戏的开场effect
 * 
 **/
public class UI_FastMatchStartEff : BY_BasePanel
{
    private const string TAG = "UI_FastMatchStartEff ";

    // prefab的名字
    private const string pfbName = "UI_FastMatchStartEff";

    // 该UI的静态对象
    public static UI_FastMatchStartEff self;
    public UISprite start;
    /// <summary>
    /// Both material fields are replaced in ShowUI by the renderers' own material instances, before
    /// LabReadMoreFormLib writes textures into them.
    /// </summary>
    public UnityEngine.Material start_glow;
    public UnityEngine.Material start_sg;
    #region 系统函数

    /**
	 * Awake
	 * UI被打开时调用，相当于C++的构造函数，in the beginning
	 */
    public override void Awake()
    {
        self = this;

        base.Awake();
    }

    /**
	 * Start
	 * UI被打开时调用，相当于start()函数
	 */
    public override void Start()
    {
        base.Start();
    }

    protected override void OnClick(GameObject go)
    {
        CPrint.printString(TAG + "OnClick() go=" + go.name);
    }

    /**
	 * HideUI
	 * 隐藏UI
	 */
    public override void HideUI()
    {
        base.HideUI();
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        self = null;
    }

    /**
     * ShowUI
	 * 显示UI
	 */
    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
        // 显示该界面的音效
        this.CancelInvoke("PlayMusic321");
        Invoke("PlayMusic321", 0.3f);
        // Unity's renderer.material returns a per-renderer instance, so setting mainTexture
        // affects only this effect.
        start_glow = transform.FindChild("start_all/start_glow/glow").renderer.material;
        start_sg = transform.FindChild("start_all/start_sg").renderer.material;
        EffEndDo();
        LabReadMoreFormLib();
    }
    private void PlayMusic321()
    {
       MusicManage.PlayMusicByNum("readygo_321");

       this.CancelInvoke("PlayMusicGo");
       // "go" plays 3 s after "321", which is 3.3 s after ShowUI.
       Invoke("PlayMusicGo",3f);
    }

    private void PlayMusicGo()
    {
        MusicManage.PlayMusicByNum("readygo_go");
    }
    private void LabReadMoreFormLib()
    {
        if (isReadFromLib == false)
            return;

        PicLib.SetUISpriteByName(start, "by_kss_bsks", true);
        start_glow.mainTexture = PicLib.GetUITextureByNum("by_kss_bsks1");
        start_sg.mainTexture = PicLib.GetUITextureByNum("by_kss_bsks1");
    }
    /**
     * EffEndDo
     * 开场动画结束后的一系列要处理的东西
     */
    private void EffEndDo()
    {
        // 报了名参加快速比赛的玩家
        BY_GameGlobalParam globalParam = GDUtil.globalParams as BY_GameGlobalParam;
        // The sit-down is scheduled only for players in a fast-match room; otherwise the effect
        // just plays.
        if (globalParam.m_bIsFastMatchRoom == true)
        {
            CancelInvoke("InvokeOnSitDown");
            Invoke("InvokeOnSitDown", 5);
        }
    }

    /**
     * InvokeOnSitDown
     * 发送坐下请求前的各种初始化，为了玩家抢坐的安全处理
	 */
    private void InvokeOnSitDown()
    {
        // Cancelling any other pending call keeps a single sit-down request per schedule.
        CancelInvoke("InvokeOnSitDown");
        BY_GameTableItem tableItem = (GDUtil.tableItem as BY_GameTableItem);
        // The table flag is set before the request is sent.
        tableItem.m_bIsInFastMatchTurn = true; //首选的坐下座位

        BaseSendMsg.SendSitDownReq(GDUtil.globalParams.m_strKey, BY_GlobalData.g_iChooseTableNum);
        // UI_FastMatchRanking.self must already exist when this runs.
        UI_FastMatchRanking.self.StartCountdown();

        UnityEngine.Debug.Log("UI_FastMatchStartEff SendSitDownReq tableNum=" + BY_GlobalData.g_iChooseTableNum);

        // Num is the base panel's id for this panel, so the effect hides itself once the request
        // is sent.
        UIManager.HideUI(Num);

    }
    #endregion

    #region 逻辑函数

    #endregion
}
