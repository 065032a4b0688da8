/*
 * Runs the lobby's top bar: player name, level, experience, VIP badge, aquarium level and the
 * gold, diamond, coupon, bean and fish-coin counters, plus buttons that open the pay, gift,
 * message, settings and aquarium panels. Awake caches each counter's TweenScale and its from/to
 * values, so the Add methods can replay a pop animation when an amount grows, while SetMoneyEtc
 * overwrites amounts silently. A prop id chooses the counter in both paths. The static self field
 * lets other code refresh the message badge or reset state, and it backs the toggles for the Top2
 * and Top3 panels. A questionnaire window read from GameSet can take over the first-pay button and
 * raise alerts.
 */
using UnityEngine;
using System;
using Happy_BuYu.GlobalVO;
using PokerCommon.Music;
using Utilities;
using Happy_BuYu.UITool;
using PokerCommon.Util;
using Happy_BuYu.Lobby;
using Happy_BuYu;


/// <summary>
/// Other code reaches the instance through self, which Awake sets and DestroyUI clears; LoadUI
/// checks it so that a second copy is not opened.
/// </summary>
public class UI_Lb_Top : BY_BasePanel
{
    private const string TAG = "UI_Lb_Top ";
    private const string pfbName = "UI_Lb_Top";

    public static UI_Lb_Top self;

    public UILabel lab_Ver;

    public UISprite spr_Bg;

    public UISprite spr_HeadBg;
    public UITexture tex_RoleHead;
    public UILabel lab_Name;
    public UILabel lab_Exp;
    public UISprite spr_ExpBar;
    public UISprite vip_spr;
    public UILabel lab_vip;
    public UILabel lab_Lv;
	
    public UIButton btn_PayGold;
	public UISprite spr_GoldBg;
    public UILabel lab_Gold;
    /// <summary>
    /// Local gold total shown in lab_Gold. AddGold adds to it and SetMoneyEtc overwrites it, so
    /// between refreshes the label follows this field rather than the player node.
    /// </summary>
    private int gold_Cur = 0;
    /// <summary>
    /// Prefab tween endpoints captured in Awake and written back before each replay, so a replay
    /// always starts from the prefab's scale range.
    /// </summary>
    private Vector3 startValue_TwS_Gold = Vector3.zero;

    private Vector3 endValue_TwS_Gold = Vector3.zero;
    private TweenScale twS_Gold;

    public UIButton btn_PayDiamond;
	public UISprite spr_DiamondBg;
    public UILabel lab_Diamond;
    private int diamond_Cur = 0;
    private Vector3 startValue_TwS_Diamond = Vector3.zero;
    private Vector3 endValue_TwS_Diamond = Vector3.zero;
    private TweenScale twS_Diamond;

    public UIButton btn_PayCoupon;
	public UISprite spr_CouponBg;
    public UILabel lab_Coupon;
    private int coupon_Cur = 0;
    private Vector3 startValue_TwS_Coupon = Vector3.zero;

    private Vector3 endValue_TwS_Coupon = Vector3.zero;
    private TweenScale twS_Coupon;

    public UIButton btn_PayBean;
	public UISprite spr_BeanBg;
    public UILabel lab_Bean;
    private int bean_Cur = 0;
    private Vector3 startValue_TwS_Bean = Vector3.zero;

    private Vector3 endValue_TwS_Bean = Vector3.zero;
    private TweenScale twS_Bean;

    public UIButton btn_Message;
    public UISprite spr_message_libpic;
    public UISprite spr_MessageCount;
    public UILabel lab_MessageCount;

    public UIButton btn_FirstPay;
    /// <summary>
    /// Looked up in Awake as the children "spr" and "spr1"; RefreshFirstPayBtn switches their
    /// sprites between the questionnaire, first-pay and VIP looks.
    /// </summary>
    UISprite spr_FirstPay;
    UISprite spr_FirstPay_1;
    public UIButton btn_Setting;
    public UIButton btn_GiftBag;
    public UIButton btn_Back;

    private TweenPosition m_tweenPos = null;

    public UISprite spr_TiLiBg;
    public UIButton btn_TiLi;
    public bool isTodayFirstLogin = false;

    /// <summary>
    /// Set by IsAlertQuestion type 2 once a gun value of 300 or more is reported. Together with
    /// isAlertQuestion_UnLockPao100 it limits the type-2 alert to one showing until Clear resets
    /// both flags.
    /// </summary>
    private bool isToPao100_Question = false;
    private bool isAlertQuestion_UnLockPao100 = false;

    public UISprite spr_giftbag_libpic;
    public UISprite spr_jujijin_libpic;

    public UILabel lab_FishCoin;
    /// <summary>
    /// Written only through SetMoneyEtc with prop id 6; AddMoneyEtc has no case for it.
    /// </summary>
    int fishCoin_Cur = 0;

    /// <summary>
    /// Aquarium-side copies of the head info, filled by RefreshPlayerInfo, UpdateVipLevel and
    /// RefreshAquariumInfo.
    /// </summary>
    public UITexture aq_tex_RoleHead;
    public UILabel aq_lab_Name;
    public UILabel aq_lab_Exp;
    public UISprite aq_spr_ExpBar;
    public UILabel aq_lab_Lv;
    public UISprite aq_spr_vip_title;
    public UILabel aq_lab_vip_Lv;

    public override void Awake()
    {
        self = this;
        base.Awake();

        // The button must have children named "spr" and "spr1"; if FindChild returns null,
        // GetComponent here throws.
        spr_FirstPay = btn_FirstPay.transform.FindChild("spr").GetComponent<UISprite>();
        spr_FirstPay_1 = btn_FirstPay.transform.FindChild("spr1").GetComponent<UISprite>();
        // Back starts hidden; EnterCommonRefresh(false) shows it.
        btn_Back.gameObject.SetActive(false);
        //Gold
        twS_Gold = lab_Gold.gameObject.GetComponent<TweenScale>();
        // Rewinding and disabling keeps the tween from playing on load, and the from/to read next
        // are still the prefab's values for AddGold to reuse.
        twS_Gold.ResetToBeginning();
        twS_Gold.enabled = false;
        this.startValue_TwS_Gold = twS_Gold.from;
        this.endValue_TwS_Gold = twS_Gold.to;
        //Diamond
        twS_Diamond = lab_Diamond.gameObject.GetComponent<TweenScale>();
        twS_Diamond.ResetToBeginning();
        twS_Diamond.enabled = false;
        this.startValue_TwS_Diamond = twS_Diamond.from;
        this.endValue_TwS_Diamond = twS_Diamond.to;
        //Coupon
        if (UI_PayWait.isForbidPay)
        {
            lab_Coupon.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            twS_Coupon = lab_Coupon.gameObject.GetComponent<TweenScale>();
            twS_Coupon.ResetToBeginning();
            twS_Coupon.enabled = false;
            this.startValue_TwS_Coupon = twS_Coupon.from;
            this.endValue_TwS_Coupon = twS_Coupon.to;
        }
        //Bean
        twS_Bean = lab_Bean.gameObject.GetComponent<TweenScale>();
        twS_Bean.ResetToBeginning();
        twS_Bean.enabled = false;
        this.startValue_TwS_Bean = twS_Bean.from;
        this.endValue_TwS_Bean = twS_Bean.to;
        // The panel's own position tween, played by PlayMoveAnim.
        m_tweenPos = base.gameObject.GetComponent<TweenPosition>();
        // Fills the counters from the player node before first display.
        this.RefreshGoldEtc();
        LabReadMoreFormLib();
    }


    protected override void OnClick(GameObject go)
    {
        CPrint.printString("UI_Lb_Top OnClick() go=" + go.name + ",isOpenIng=" + Happy_BuYu.GlobalVO.UIManager.isOpenIng + ",isAllowClickOpenUI=" + UIManager.isAllowClickOpenUI);

        // Every click is dropped while the island panel disallows clicks, while UIManager reports
        // a panel opening, or while isAllowClickOpenUI is true.
        if (BY_LbIslandPanel.isAllowOnClick() == false || UIManager.isOpenIng == true || UIManager.isAllowClickOpenUI == true)
        {
            return;
        }

        BY_LbPlayerNode mPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
        if (go == spr_Bg.gameObject)
        {
            UIManager.OpenUI(EUI.UI_Lb_Aquarium.ToString());
        }
        else if (go == this.spr_HeadBg.gameObject)
        {
            // The player-info popup is not toggled while the fast-match sign-up panel is showing.
            if (UI_FastMatchSignUp.self != null && UI_FastMatchSignUp.self.gameObject.activeSelf)
            {
                return;
            }
            this.OpenOrCloseLb_Top2UI();

        }
        else if (go == btn_Back.gameObject)
        {
            UI_ModeSelect.BackToModeSelect();
        }
        else if (go == this.btn_FirstPay.gameObject)
        {
            MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            // Clears the first-charge effect flag on the player node once the button is pressed.
            mPlayerNode.m_bShowEffFirstCharge = false;
            //放钱
            if (GameSet.questionOpen == 1 && this.IsQuestionTime())
            {
                this.IsAlertQuestion(1, 0);
            }
            else
            {
                if (BY_GlobalData.IsShowFirstPay())
                {
                    UIManager.OpenUI(EUI.UI_PayWait.ToString(), new MessageCallBack(this.ChargeMoney));
                }
                else
                {
                    UIManager.OpenUI(EUI.UI_Lb_Aquarium.ToString());
                }
            }
        }
        else if (go == this.btn_GiftBag.gameObject)
        {
            MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            UIManager.OpenUI(EUI.UI_Lb_Gift.ToString());
        }
        else if (go == this.btn_Message.gameObject)
        {
            MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            this.OpenMGMessage();
        }
        //Add Click
        else if (go == this.spr_GoldBg.gameObject || go == this.btn_PayGold.gameObject)
        {
            MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            // While first pay is offered, UI_PayWait opens with ChargeMoney passed as its
            // callback; otherwise the gold pay page opens at once.
            if (BY_GlobalData.IsShowFirstPay())
            {
                UIManager.OpenUI(EUI.UI_PayWait.ToString(), new MessageCallBack(this.ChargeMoney));
            }
            else
            {
                UI_Pay.OpenUI(UI_Pay.UIPayKey.Gold,null);
                
            }
        }
        else if (go == this.spr_DiamondBg.gameObject || go == this.btn_PayDiamond.gameObject)
        {
            MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            if (BY_GlobalData.IsShowFirstPay())
            {
                UIManager.OpenUI(EUI.UI_PayWait.ToString(), new MessageCallBack(this.ChargeGem));
            }
            else
            {
                UI_Pay.OpenUI(UI_Pay.UIPayKey.Diamond, null);
            }
        }
        else if (go == this.spr_CouponBg.gameObject || go == this.btn_PayCoupon.gameObject)
        {
            // Coupons skip the first-pay check and always open the coupon pay page.
            MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            UI_Pay.OpenUI(UI_Pay.UIPayKey.Coupon, null);
        }
        else if (go == this.btn_TiLi.gameObject)
        {
            UIManager.OpenUI(EUI.UI_TiLi.ToString());
        }
        else if (go == this.btn_Setting.gameObject)
        {
            this.OpenOrCloseLb_Top3UI();
        }
    }
    /// <summary>
    /// 打开、关闭设置界面
    /// </summary>
    public void OpenOrCloseLb_Top3UI()
    {
        // Opens the settings panel and hides its button when the panel has not been created or is
        // inactive; otherwise it hides the panel and shows the button again.
        if (UI_Lb_Top3.self == null || UI_Lb_Top3.self.gameObject.activeSelf == false)
        {
            UIManager.OpenUI(EUI.UI_Lb_Top3.ToString());
            this.btn_Setting.gameObject.SetActive(false);
        }
        else
        {
            UIManager.HideUI(EUI.UI_Lb_Top3.ToString());
            this.btn_Setting.gameObject.SetActive(true);
        }
    }
    public void OpenMGMessage()
    {
        // Hides the lobby UI and this fixed set of panels before the message panel opens;
        // CloseMGMessage reactivates the same set. Each of these self fields must be non-null at
        // this point.
        UI_ModeSelect.HideLobbyAllUI();
        this.gameObject.SetActive(false);
        UI_Lb_Bottom.self.gameObject.SetActive(false);
        UI_ModeSelect.self.gameObject.SetActive(false);

        UI_RankingPanel.self.gameObject.SetActive(false);
        UI_RunningPackLlight.self.gameObject.SetActive(false);
        UIManager.OpenUI(EUI.UI_Lb_Message.ToString());

    }
    public void CloseMGMessage()
    {
        UI_ModeSelect.BackToModeSelect();
        this.gameObject.SetActive(true);
        UI_Lb_Bottom.self.gameObject.SetActive(true);
        UI_ModeSelect.self.gameObject.SetActive(true);
        UI_RankingPanel.self.gameObject.SetActive(true);
        UI_RunningPackLlight.self.gameObject.SetActive(true);
    }




    /// <summary>
    /// These wrappers go through OnClick, so the same click guards and first-pay check apply.
    /// </summary>
    public void OnClick_gold()
    {
        OnClick(this.btn_PayGold.gameObject);
    }
    public void OnClick_diamond()
    {
        OnClick(this.btn_PayDiamond.gameObject);
    }



    public override void HideUI()
    {
        base.HideUI();
    }
    public override void DestroyUI()
    {
        base.DestroyUI();
        self = null;

    }
    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);

        UpdateSysMsgCount();
    }
    /// <summary>
    /// Static so that message code can call it without a reference, and it does nothing until the
    /// bar exists. Example: 120 system messages plus 5 new gives 125, which is capped and shown as
    /// 99; a total of 0 hides the badge.
    /// </summary>
    public static void UpdateSysMsgCount()
    {
        if (self != null)
        {
            int sysMsgArrayCount = UI_MGMessage.GetSysMsgCount() + UI_MGMessage.GetNewMessageCount();
            sysMsgArrayCount = Mathf.Min(sysMsgArrayCount, 99);

            if (sysMsgArrayCount > 0)
            {
                self.spr_MessageCount.gameObject.SetActive(true);
                self.lab_MessageCount.text = sysMsgArrayCount.ToString();
            }
            else
            {
                self.spr_MessageCount.gameObject.SetActive(false);
            }
        }
    }
    public void OpenOrCloseLb_Top2UI()
    {
        // Same test as the settings toggle: open when missing or inactive, otherwise hide.
        if (UI_Lb_Top2.self == null || UI_Lb_Top2.self.gameObject.activeSelf == false)
        {
            UIManager.OpenUI(EUI.UI_Lb_Top2.ToString());
        }
        else
        {
            UIManager.HideUI(EUI.UI_Lb_Top2.ToString());
        }
    }

    /// <summary>
    /// Opens the prefab under TopAnchor on the background UI camera. Once an instance exists, the
    /// self check turns repeat calls into no-ops.
    /// </summary>
    public static void LoadUI()
    {
        if (self != null)
        {
            return;
        }
        UIManager.OpenUI(EUI.UI_Lb_Top.ToString(), "UIPrefab/Lb_Top/UI_Lb_Top", UI_Lb_Top.pfbName
            , "UI_Root/Camera_UI_Bg/TopAnchor", EUI.UI_Bg.ToString());

    }

    /// <summary>
    /// Adds to the local total and replays the pop animation only for a positive amount; zero or a
    /// negative change updates the text without animation. The new total is also pushed to UI_Bag.
    /// </summary>
    private void AddGold(int add)
    {
        this.gold_Cur += add;
        this.lab_Gold.text = this.gold_Cur.ToString();
        if (add > 0)
        {
            this.twS_Gold.from = this.startValue_TwS_Gold;
            this.twS_Gold.to = this.endValue_TwS_Gold;
            this.twS_Gold.ResetToBeginning();
            this.twS_Gold.PlayForward();
        }

        UI_Bag.UpdateMoneyNumber(this.gold_Cur);
    }

    private void AddDiamond(int add)
    {
        this.diamond_Cur += add;
        this.lab_Diamond.text = this.diamond_Cur.ToString();
        if (add > 0)
        {
            this.twS_Diamond.from = this.startValue_TwS_Diamond;
            this.twS_Diamond.to = this.endValue_TwS_Diamond;
            this.twS_Diamond.ResetToBeginning();
            this.twS_Diamond.PlayForward();
        }

        UI_Bag.UpdateDiamondNumber(this.diamond_Cur);
    }

    /// <summary>
    /// Works like AddGold, but neither this nor AddBean passes the total on to UI_Bag.
    /// </summary>
    private void AddCoupon(int add)
    {
        this.coupon_Cur += add;
        this.lab_Coupon.text = this.coupon_Cur.ToString();
        if (add > 0)
        {
            this.twS_Coupon.from = this.startValue_TwS_Coupon;
            this.twS_Coupon.to = this.endValue_TwS_Coupon;
            this.twS_Coupon.ResetToBeginning();
            this.twS_Coupon.PlayForward();
        }
    }

    private void AddBean(int add)
    {
        this.bean_Cur += add;
        this.lab_Bean.text = this.bean_Cur.ToString();
        if (add > 0)
        {
            this.twS_Bean.from = this.startValue_TwS_Bean;
            this.twS_Bean.to = this.endValue_TwS_Bean;
            this.twS_Bean.ResetToBeginning();
            this.twS_Bean.PlayForward();
        }
    }

    //set
    public void SetMoneyEtc(int propId, int count)
    {
        if (count <= 0)
        {
            count = 0;
        }

        if (propId == 0)
        {
            this.gold_Cur = count;
            this.lab_Gold.text = this.gold_Cur.ToString();
        }
        else if (propId == 1)
        {
            this.diamond_Cur = count;
            this.lab_Diamond.text = this.diamond_Cur.ToString();
        }
        else if (propId == 2)
        {
            this.coupon_Cur = count;
            this.lab_Coupon.text = this.coupon_Cur.ToString();
        }
        else if (propId == 53)
        {
            this.bean_Cur = count;
            this.lab_Bean.text = this.bean_Cur.ToString();
        }
        else if (propId == 6)
        {
            fishCoin_Cur = count;
            this.lab_FishCoin.text = this.fishCoin_Cur.ToString();
        }

    }
    //add
    public void AddMoneyEtc(int propId, int count)
    {
        if (propId == 0)
        {
            this.AddGold(count);
        }
        else if (propId == 1)
        {
            AddDiamond(count);
        }
        else if (propId == 2)
        {
            AddCoupon(count);
        }
        else if (propId == 53)
        {
            AddBean(count);
        }
    }

    public void UpdateVipLevel(int vipLv)
    {
        // A level above 0 shows both VIP badges with the number; 0 or below hides them and leaves
        // the old text in place.
        if (vipLv > 0)
        {
            vip_spr.gameObject.SetActive(true);
            lab_vip.text = vipLv.ToString();

            aq_spr_vip_title.gameObject.SetActive(true);
            aq_lab_vip_Lv.text = vipLv.ToString();
        }
        else
        {
            vip_spr.gameObject.SetActive(false);
            aq_spr_vip_title.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// ChargeMoney and ChargeGem are handed to UI_PayWait as callbacks and open the gold or diamond
    /// pay page.
    /// </summary>
    private void ChargeMoney()
    {
        UI_Pay.OpenUI(UI_Pay.UIPayKey.Gold, null);
    }

    private void ChargeGem()
    {
        UI_Pay.OpenUI(UI_Pay.UIPayKey.Diamond, null);
    }

    public void RefreshFirstPayBtn()
    {
        //问卷
        if (GameSet.questionOpen == 1 && this.IsQuestionTime())
        {
            PicLib.SetUISpriteName(spr_FirstPay, "by_lobby_icon_wj", true);
            PicLib.SetUISpriteByNum(spr_FirstPay_1, "by_lobby_icon_wj_zi", true);
        }
        else
        if (BY_GlobalData.IsShowFirstPay())
        {
            PicLib.SetUISpriteName(spr_FirstPay, "by_lobby_btn_scth_bg", true);
            PicLib.SetUISpriteByNum(spr_FirstPay_1, "by_lobby_btn_scth", true);
        }
        else
        {
            PicLib.SetUISpriteName(spr_FirstPay, "by_lobby_btn_vip_bg", true);
            PicLib.SetUISpriteByNum(spr_FirstPay_1, "by_lobby_btn_vip", true);
        }
    }

    /// <summary>
    /// Returns true when server time lies inside the configured window, comparing Ticks with
    /// inclusive bounds. An empty bound leaves that side open, and with both empty the result is
    /// true. Example: start set and end empty gives false only before the start.
    /// </summary>
    private bool IsQuestionTime()
    {
        System.DateTime DateTime_startTime = System.DateTime.Now;
        System.DateTime DateTime_endTime = System.DateTime.Now;

        if (!string.IsNullOrEmpty(GameSet.questionStartTime) && !string.IsNullOrEmpty(GameSet.questionEndTime))
        {
            DateTime_startTime = Sdk.Tools.getDateTimeByStr(GameSet.questionStartTime);
            DateTime_endTime = Sdk.Tools.getDateTimeByStr(GameSet.questionEndTime);
            if (BY_GlobalData.GetServerDateTime().Ticks < DateTime_startTime.Ticks || BY_GlobalData.GetServerDateTime().Ticks > DateTime_endTime.Ticks)
                return false;
        }
        else if (!string.IsNullOrEmpty(GameSet.questionStartTime) && string.IsNullOrEmpty(GameSet.questionEndTime))
        {
            DateTime_startTime = Sdk.Tools.getDateTimeByStr(GameSet.questionStartTime);
            if (BY_GlobalData.GetServerDateTime().Ticks < DateTime_startTime.Ticks)
                return false;
        }
        else if (string.IsNullOrEmpty(GameSet.questionStartTime) && !string.IsNullOrEmpty(GameSet.questionEndTime))
        {
            DateTime_endTime = Sdk.Tools.getDateTimeByStr(GameSet.questionEndTime);
            if (BY_GlobalData.GetServerDateTime().Ticks > DateTime_endTime.Ticks)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Returns false when the questionnaire is off or outside its window. Type 1 alerts unless the
    /// gun bet value is below 300, in which case a different notice shows and false is returned.
    /// Type 2 takes gun values: 500 arms the flag and returns false, a later call with 0 shows the
    /// alert and returns true, and another 0 returns false.
    /// </summary>
    public bool IsAlertQuestion(int type, int paoValue)
    {
        if (GameSet.questionOpen == 0
            || !this.IsQuestionTime())
        {
            return false;
        }

        if (CPrint.isPrint)
        {
            Debug.Log("UI_Lb_Top isTodayFirstLogin2=" + isTodayFirstLogin);
            Debug.Log("UI_Lb_Top paoValue=" + paoValue + ",isToPao100_Question=" + isToPao100_Question + ",isAlertQuestion_UnLockPao100=" + isAlertQuestion_UnLockPao100);
        }

        bool is_alert = false;
        if (type == 1)
        {
            is_alert = true;
            BY_LbPlayerNode mPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
                if (mPlayerNode.m_iGunBetValue < 300)
                {
                    is_alert = false;
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_629"), null
                                                    , null, false, null, 10, null, false);
                    return false;
                }
        }
        else if (type == 2)
        {
            if (paoValue > 0)
            {
                int limitPao = 100;
                limitPao = 300;
                if (!isToPao100_Question && paoValue >= limitPao)
                {
                    isToPao100_Question = true;
                }
            }
            else
            {
                if (isToPao100_Question && !isAlertQuestion_UnLockPao100)
                {
                    is_alert = true;
                    isAlertQuestion_UnLockPao100 = true;
                }
            }
        }
        if (is_alert)
        {
            // OpenUrl_Question, the alert's callback, opens the configured questionnaire URL in a
            // web view.
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_500"), null
                        , new MessageCallBack(OpenUrl_Question), false, null, 0, null, true);
        }
        return is_alert;
    }

    private void OpenUrl_Question()
    {
        string questionUrl = GameSet.confData_QuestionUrl;
        PlatformAPI.OpenWebView(questionUrl, string.Empty, true, "|1");
    }

    public void RefreshPlayerInfo()
    {
        BY_LbPlayerNode myPlayer = GDUtil.myPlay as BY_LbPlayerNode;


        // Falls back to the user name when the nickname, passed through EraseZeroTail, comes back
        // empty.
        if (StringUtils.EraseZeroTail(myPlayer.m_szNickName) == string.Empty)
        {
            lab_Name.text = myPlayer.m_szUserName;

            aq_lab_Name.text = myPlayer.m_szUserName;
        }
        else
        {
            lab_Name.text = myPlayer.m_szNickName;

            aq_lab_Name.text = myPlayer.m_szNickName;
        }

        GameTools.SetLabText_LimitW(lab_Name, 96, 80);

        UpdateVipLevel(BY_VipProfiles.GetVipLevel(myPlayer.m_iTotalInfullNum));

        lab_Lv.text = "Lv." + myPlayer.m_iBuYuLevel;

        // Example: 450 of the 1000 needed gives real_pre 0.45, the label "45%" and a bar fill of
        // 0.45; the cast truncates, so 0.456 shows as 45%. A requirement of 0 or less shows 0.
        float up_exp = BY_GameLevelProfiles.GetUpExperience(myPlayer.m_iBuYuLevel);
        float real_pre = 0;
        if (up_exp > 0)
        {
            real_pre = (float)myPlayer.m_iBuYuExperience / up_exp;
        }

        int pre = (int)(real_pre * 100.0f);

        lab_Exp.text = pre + "%";
        spr_ExpBar.fillAmount = real_pre;
    }

    public void RefreshAquariumInfo()
    {
        AQ_Aquarium aq = AQ_Aquarium.aquarium;
        AQ_Upgrade localUp = aq.aq_upgrade;
        AQ_Upgrade nextUp = AQ_UpgradeData.GetNextUpgrade(localUp);

        // With a next upgrade, progress is GetCurExp(totalExp) / needExp, so 30 of 120 gives 25%;
        // at the last level the label reads MAX and the bar is full.
        if (nextUp != null)
        {
            int curExp = AQ_UpgradeData.GetCurExp(aq.totalExp);
            float real_pre = (float)curExp / (float)nextUp.needExp;
            int pre = (int)(real_pre * 100);
            aq_lab_Exp.text = pre + "%";
            aq_spr_ExpBar.fillAmount = real_pre;
        }
        else
        {
            aq_lab_Exp.text = "MAX";
            aq_spr_ExpBar.fillAmount = 1;
        }
        aq_lab_Lv.text = localUp.lv.ToString();
    }

    public void RefreshGoldEtc()
    {
        BY_LbPlayerNode myPlayer = GDUtil.myPlay as BY_LbPlayerNode;


        // Reloads the counters from the player node without animation. The bean group is hidden
        // afterwards even though its value was set.
        this.SetMoneyEtc(0, myPlayer.m_iMoney);
        


        this.SetMoneyEtc(1, myPlayer.m_iIntegral);

        this.SetMoneyEtc(2, myPlayer.coupon);

        this.SetMoneyEtc(53, AO_Param.bean_Cur);
        //bean
        this.lab_Bean.transform.parent.gameObject.SetActive(false);

        this.lab_Ver.text = BY_CenterServerManage.m_szLobbyVersion;
    }

    public void PlayMoveAnim()
    {
        // Enables the tween and rewinds it so that each call replays the move from its start.
        m_tweenPos.enabled = true;
        m_tweenPos.ResetToBeginning();
        m_tweenPos.PlayForward();
    }

    private void OpenVipUIByCallBack()
    {
        UIManager.OpenUI(EUI.UI_Lb_Aquarium.ToString());
    }

    public void SetUIByOpenPay(bool bActive)
    {
        // Shows or hides the VIP group together with the first-pay, gift and message buttons.
        this.vip_spr.transform.parent.gameObject.SetActive(bActive);
        this.btn_FirstPay.gameObject.SetActive(bActive);
        this.btn_GiftBag.gameObject.SetActive(bActive);

        this.btn_Message.gameObject.SetActive(bActive);
    }

    public static void Clear()
    {
        // Resets the questionnaire flags so the type-2 alert can fire again; does nothing while
        // the bar is not loaded.
        if (self != null)
        {
            self.isTodayFirstLogin = false;
            self.isToPao100_Question = false;
            self.isAlertQuestion_UnLockPao100 = false;
        }
    }


    void LabReadMoreFormLib()
    {
        // Sprites are swapped for picture-library images only when the inherited isReadFromLib
        // flag is set.
        if (!isReadFromLib)
            return;

        GameTools.SetPicUISprite(spr_message_libpic, "by_lobby_btn_chat");
        GameTools.SetPicUISprite(spr_giftbag_libpic, "by_lobby_btn_gzlb");
        GameTools.SetPicUISprite(spr_jujijin_libpic, "by_lobby_btn_jjj2");
        GameTools.SetPicUISprite(aq_spr_vip_title, "by_lobby_gz");
    }


    public void EnterCommonRefresh(bool active)
    {
        // true shows the message, gift and first-pay buttons and hides Back; false does the
        // reverse.
        btn_Message.gameObject.SetActive(active);
        btn_GiftBag.gameObject.SetActive(active);
        btn_Back.gameObject.SetActive(!active);
        btn_FirstPay.gameObject.SetActive(active);
    }

}
