/*
 * Runs the fast-match sign-up panel, where four tier buttons map by index to matchRoomTypeArr.
 * Awake caches the buttons, their effects and the award widgets, builds the open-time label, and
 * greys out tiers whose room type is closed. ShowUI selects the first tier through
 * Logic_ClickMatchBtn. That call stores roomType_Selected, moves the arrow, runs
 * MatchBtnSelectedEff and fills the bet, cost and award labels. Pressing sign-up checks match
 * time, gun bet, ticket count and money in that order. It then enters the room directly with a
 * ticket or sends a paid sign-up request. The static self points at the live instance and is
 * cleared in DestroyUI.
 */
using Happy_BuYu;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.BaseBusiness;
using PokerCommon.Music;
using PokerCommon.Util;
using PokerUtil;
using Sdk;
using System;
using System.Collections.Generic;
using UnityEngine;

/**
 * UI_FastMatchSignUp
 * 
 * Description：
 * 快速比赛的报名界面，4种场次选择界面
 * 放在底部层：MyRoot.self.anchor_Bottom_UI_Bg
 * 
 **/
public class UI_FastMatchSignUp : BY_BasePanel
{
    private const string TAG = "UI_FastMatchSignUp ";

    // prefab的名字
    private const string pfbName = "UI_FastMatchSignUp";

    // 该UI的静态对象
    public static UI_FastMatchSignUp self;

    // 比赛场几个ui
    private UIButton[] btnArr_Match;									// 4个按钮
    /// <summary>
    /// These three arrays are parallel to btnArr_Match: slot i holds the Boss_(i+1) animation, the
    /// eff_boss(i+1) object and the tweeners of button i.
    /// </summary>
    private Animation[] aniArr_MatchBtnEff;
    private GameObject[] goArr_MatchBtnEff;
    private UITweener[][] tweensArr_MatchBtnEff;
    /// <summary>
    /// Only its x is changed, to sit under the selected button; y is kept.
    /// </summary>
    public UISprite spr_Arrow;
    public UIButton btn_SignUp;
    public UILabel lab_Num;
    public UILabel lab_Multiple;
    public UILabel lab_Cost;
    private UILabel lab_Award0;
    /// <summary>
    /// sprArr_Award and labArr_Award each get four entries in Awake, in JL_1..JL_4 order, and are
    /// read against the same indices of lisAwardIDs and lisAwardNums.
    /// </summary>
    private List<UISprite> sprArr_Award = new List<UISprite>();
    private List<UILabel> labArr_Award = new List<UILabel>();
    public UILabel lab_Time;
    public UISprite spr_Rule;
    /// <summary>
    /// Awake replaces these with new arrays, so anything assigned in the inspector is overwritten.
    /// </summary>
    public GameObject[] JL_Parent_Arr;
    public GameObject[] Lab_Parent_Arr;

    // 当前选中的场次类型
    private int roomType_Selected;

    // 关闭场次按钮的置灰颜色
    private Color blackColor;

    // 从库读取的图片和文本
    public UISprite spr_font_libpic_1;
    public UISprite spr_font_libpic_2;
    public UISprite spr_font_libpic_3;
    public UISprite spr_font_libpic_4;
    public UISprite spr_font_signup_libpic;
    public UILabel lab_libtext_1;
    public UILabel lab_libtext_2;
    public UILabel lab_libtext_3;
    public UILabel lab_libtext_4;
    public UILabel lab_left_libtext_1;
    public UILabel lab_left_libtext_2;
    public UILabel lab_left_libtext_3;
    public UISprite spr_award_title_libpic;
    public UISprite spr_con_title_libpic;

    // 1.0鱼捕中比赛按钮作为报名界面唤起按钮,颜色渐变处理
    public static bool isFishSceneBigAwardMatchBtnAsFastMatchAlertBtn = true;

    // 用于作为判断开启和关闭的场次类型的依据
    public static BY_GlobalData.SERVER_ROOM_TYPE[] matchRoomTypeArr =
    {
         BY_GlobalData.SERVER_ROOM_TYPE.ROOM_FAST_MATCH_CHUJI,
         BY_GlobalData.SERVER_ROOM_TYPE.ROOM_FAST_MATCH_ZHONGJI,
         BY_GlobalData.SERVER_ROOM_TYPE.ROOM_FAST_MATCH_GAOJI,
         BY_GlobalData.SERVER_ROOM_TYPE.ROOM_FAST_MATCH_JINGYING,
    };

    #region 系统函数

    /**
	 * Awake
	 * UI被打开时调用，相当于C++的构造函数，in the beginning
	 */
    public override void Awake()
    {
        // self is set before base.Awake runs, so code reached from there already sees this
        // instance.
        self = this;

        base.Awake();

        spr_Rule.gameObject.SetActive(false);

        // tm_up is the award background node under which JL_n, lab_libtext_n and JL_win are looked
        // up. If this path is missing, the later FindChild and Find calls throw a
        // NullReferenceException.
        Transform tm_up = transform.Find("tm_MatchInfo/tm_MatchInfo/spr_AwardBg/spr"); ;

        // 比赛场几个ui
        btnArr_Match = new UIButton[4];
        aniArr_MatchBtnEff = new Animation[btnArr_Match.Length];
        goArr_MatchBtnEff = new GameObject[btnArr_Match.Length];
        tweensArr_MatchBtnEff = new UITweener[btnArr_Match.Length][];
        JL_Parent_Arr = new GameObject[btnArr_Match.Length];
        Lab_Parent_Arr = new GameObject[btnArr_Match.Length];

        for (int i = 0; i < btnArr_Match.Length; i++)
        {
            // Buttons are found by the child names btn_Match1..btn_Match4. AddClick registers them
            // so that their clicks reach OnClick.
            btnArr_Match[i] = TransforUtil.GetBone("btn_Match" + (i + 1), transform).GetComponent<UIButton>();
            AddClick(btnArr_Match[i].gameObject);

            aniArr_MatchBtnEff[i] = TransforUtil.GetBone("Boss_" + (i + 1), btnArr_Match[i].transform).GetComponent<Animation>();
            goArr_MatchBtnEff[i] = TransforUtil.GetBone("eff_boss" + (i + 1), btnArr_Match[i].transform).gameObject;

            // Every UITweener under the button is cached here; MatchBtnSelectedEff resets them and
            // enables them only for the selected button.
            tweensArr_MatchBtnEff[i] = btnArr_Match[i].GetComponentsInChildren<UITweener>();


            // These two objects per slot are shown or hidden per tier, depending on whether that
            // award count is above zero.
            JL_Parent_Arr[i] = tm_up.FindChild("JL_" + (i + 1)).gameObject;
            Lab_Parent_Arr[i] = tm_up.FindChild("lab_libtext_" + (i + 1)).gameObject;
        }
        // 初级比赛冠军提拔奖励
        lab_Award0 = tm_up.Find("JL_win/lab_Award0/lab_Award0").GetComponent<UILabel>();
        sprArr_Award.Add(tm_up.Find("JL_1/lab_Award1/spr_Award2").GetComponent<UISprite>());
        sprArr_Award.Add(tm_up.Find("JL_2/lab_Award2/spr_Award2").GetComponent<UISprite>());
        sprArr_Award.Add(tm_up.Find("JL_3/lab_Award3/spr_Award2").GetComponent<UISprite>());
        sprArr_Award.Add(tm_up.Find("JL_4/lab_Award4/spr_Award2").GetComponent<UISprite>());
        labArr_Award.Add(tm_up.Find("JL_1/lab_Award1/lab_Award2").GetComponent<UILabel>());
        labArr_Award.Add(tm_up.Find("JL_2/lab_Award2/lab_Award2").GetComponent<UILabel>());
        labArr_Award.Add(tm_up.Find("JL_3/lab_Award3/lab_Award2").GetComponent<UILabel>());
        labArr_Award.Add(tm_up.Find("JL_4/lab_Award4/lab_Award2").GetComponent<UILabel>());

        // ranking_Promotion == 1 chooses the single-champion layout: JL_win is shown while the
        // four award slots and their texts are hidden. Any other value does the reverse.
        // Logic_ClickMatchBtn reads the same flag on each selection.
        bool toChujiWin = BY_SpeedMatchProfile.ranking_Promotion == 1;
        lab_Award0.parent.gameObject.SetActive(toChujiWin);
        for (int i = 0; i < sprArr_Award.Count; i++)
        {
            // The parent of each spr_Award2 is lab_AwardN and its grandparent is JL_N, so this
            // toggles the whole award slot.
            sprArr_Award[i].transform.parent.parent.gameObject.SetActive(!toChujiWin);
            tm_up.Find("lab_libtext_" + (i + 1)).gameObject.SetActive(!toChujiWin);
        }

        // 比赛开放时间
        string szTime = String.Empty;
        // Joins each period as "start-end" with commas between periods, then appends the alert_132
        // text. Two periods A–B and C–D give "A-B,C-D" plus that text. An empty list leaves only
        // the alert_132 text.
        for (int i = 0; i < BY_SpeedMatchProfile.m_lisSpeedMatchTime.Count; i++)
        {
            szTime += BY_SpeedMatchProfile.m_lisSpeedMatchTime[i].szStartTime + "-" + BY_SpeedMatchProfile.m_lisSpeedMatchTime[i].szEndTime;
            if (i != BY_SpeedMatchProfile.m_lisSpeedMatchTime.Count - 1)
            {
                szTime += ",";
            }
        }
        szTime += TextLib.GetText("alert_132");
        lab_Time.text = szTime;

        // 处理关闭场次按钮的变灰问题
        blackColor = new Color(128f / 255f, 128f / 255f, 128f / 255f, 1f);
        // For each tier whose room is not open, every UISprite and UITexture under the button is
        // tinted grey and the UIButton component is disabled.
        for (int i = 0; i < matchRoomTypeArr.Length; i++)
        {
            int roomType = (int)matchRoomTypeArr[i];
            if (BY_RoomProfiles.IsOpen(roomType) == false)
            {
                // 按钮变灰外加固定状态
                UISprite[] sprArr = btnArr_Match[i].GetComponentsInChildren<UISprite>();
                if (sprArr != null)
                {
                    for (int j = 0; j < sprArr.Length; j++)
                    {
                        sprArr[j].color = blackColor;
                    }
                }

                UITexture[] texArr = btnArr_Match[i].GetComponentsInChildren<UITexture>();
                if (texArr != null)
                {
                    for (int j = 0; j < texArr.Length; j++)
                    {
                        texArr[j].color = blackColor;
                    }
                }

                // Disabling the component leaves the object clickable through AddClick.
                // Logic_ClickMatchBtn therefore checks IsOpen again and shows a message instead of
                // selecting a closed tier.
                btnArr_Match[i].enabled = false;

                // Tiers 3 and 4 carry extra decorations, star1 and yan, that are hidden when the
                // tier is closed.
                if (i == 2)
                {
                    TransforUtil.GetBone("star1", btnArr_Match[i].transform).gameObject.SetActive(false);
                }
                else if (i == 3)
                {
                    TransforUtil.GetBone("yan", btnArr_Match[i].transform).gameObject.SetActive(false);
                }
            }
        }

        LabReadMoreFormLib();
    }

    protected override void OnClick(GameObject go)
    {
        CPrint.printString(TAG + "OnClick() go=" + go.name);

        // The sign-up checks run in this order, and the first one that matches decides: outside
        // the match time, gun bet too low, holding a ticket prop, money too low, otherwise a paid
        // sign-up.
        if (go == btn_SignUp.gameObject)
        {
            if (BY_SpeedMatchProfile.IsSpeedMatchTime() == false)
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_083", BY_SpeedMatchProfile.GetSpeedMatchOpenTime()));
                return;
            }

            // The wait panel is loaded before the bet, ticket and money checks, so it is created
            // (hidden) even when one of those checks ends in an alert.
            UI_FastMatchWait.LoadUI();

            speedMatchAttri speedMatchAttr = BY_SpeedMatchProfile.GetSpeedMatchAttrByRoomType(roomType_Selected);
            // The code reads fields from myPlayer right after this cast, so GDUtil.myPlay must be
            // a BY_LbPlayerNode here.
            BY_LbPlayerNode myPlayer = GDUtil.myPlay as BY_LbPlayerNode;

            int iMinGunBetValue = BY_RoomProfiles.GetEnterMinGunBet(roomType_Selected);
            CPrint.printWarning(TAG + "m_iGunBetValue=" + myPlayer.m_iGunBetValue + ",iMinGunBetValue=" + iMinGunBetValue);
            CPrint.printWarning(TAG + "GetPropNum=" + myPlayer.GetPropNum(speedMatchAttr.iTicketPropId) + ",iTicketPropId=" + speedMatchAttr.iTicketPropId);
            CPrint.printWarning(TAG + "m_iMoney=" + myPlayer.m_iMoney + ",iTicketPrice=" + speedMatchAttr.iTicketPrice);

            // Example: with a ticket price of 500, money of 300 and a ticket count of 0, the
            // alert_085 branch runs. With a ticket count of 1, the player enters directly whatever
            // the money.
            if (myPlayer.m_iGunBetValue < iMinGunBetValue)
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_084", iMinGunBetValue));
            }
            else if (myPlayer.GetPropNum(speedMatchAttr.iTicketPropId) > 0)
            {
                // A held ticket skips the paid request and enters the selected room type through
                // the lobby scene panel.
                BY_LbChooseScenePanel.self.SetEnterRoomType(roomType_Selected);
                BY_LbChooseScenePanel.self.CallEnterGame();
            }
            else if (myPlayer.m_iMoney < speedMatchAttr.iTicketPrice)
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_085", speedMatchAttr.iTicketPrice));
            }
            else
            {
                SendSignUpFastMtchReq();
            }
        }
        else if (go == spr_Rule.gameObject)
        {
            PlatformAPI.OpenWebView(BY_CenterServerManage.GetFastMatchRuleUrl(), TextLib.GetText("webview_title_002"), true, "|1");
        }
        else
        {
            // Any other clicked object is treated as a tier button; Logic_ClickMatchBtn ignores
            // objects that are not in btnArr_Match.
            Logic_ClickMatchBtn(go);
        }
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

        // isFirst = true makes MatchBtnSelectedEff stop and disable the animations of the
        // non-selected tiers at once, instead of letting them finish a cycle. If tier 1 is closed,
        // nothing is selected here.
        Logic_ClickMatchBtn(btnArr_Match[0].gameObject, true);

        // 打开快速比赛后关闭不必要的UI
        UI_DayTask.HideUI_obj();
        UIManager.HideUI("113");
        // The press-scale effect on the tier buttons is switched on one second after showing; each
        // button must carry a UIButtonScale.
        Invoke("InvokeActiveUIButtonScale", 1f);
    }
    /// <summary>
    /// 激活按钮动画
    /// </summary>
    private void InvokeActiveUIButtonScale()
    {
        for (int i = 0; i < btnArr_Match.Length; i++)
        {
            btnArr_Match[i].GetComponent<UIButtonScale>().enabled = true;
        }
    }

    /// <summary>
    /// 隐藏报名
    /// </summary>
    public static void HideEnterFastMatchSign()
    {
        // HideEnterFastMatchSign and ShowEnterFastMatchSign switch all three MyRoot background
        // anchors (bottom, left and right), not only the bottom one this panel sits on.
        MyRoot.self.anchor_Bottom_UI_Bg.gameObject.SetActive(false);
        MyRoot.self.anchor_Left_UI_Bg.gameObject.SetActive(false);
        MyRoot.self.anchor_Right_UI_Bg.gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示报名
    /// </summary>
    public static void ShowEnterFastMatchSign()
    {
        MyRoot.self.anchor_Bottom_UI_Bg.gameObject.SetActive(true);
        MyRoot.self.anchor_Left_UI_Bg.gameObject.SetActive(true);
        MyRoot.self.anchor_Right_UI_Bg.gameObject.SetActive(true);
    }
    #endregion

    #region 逻辑函数

    /// <summary>
    /// 处理 点击场次按钮
    /// </summary>
    /// <param name="go">点击的按钮对象</param>
    /// <param name="isFirst">是否为第一次点击，要处理冲突，比赛按钮隐藏时一些特效需要停止播放（_Logic_ClickMatchBtn(go, true)_）</param>
    private void Logic_ClickMatchBtn(GameObject go, bool isFirst = false)
    {
        for (int i = 0; i < btnArr_Match.Length; i++)
        {
            // A linear search finds the index of the clicked button. The break at the end stops
            // the loop after the match is handled.
            if (go == btnArr_Match[i].gameObject)// 用于作为判断开启和关闭的场次类型的依据
            {
                int roomType = (int)matchRoomTypeArr[i];
                // A closed tier sends an in-game message and returns, so the previous selection,
                // labels and effects stay as they were.
                if (BY_RoomProfiles.IsOpen(roomType) == false)
                {
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
                    return;
                }
                roomType_Selected = roomType;

                // 箭头
                spr_Arrow.transform.localPosition = new Vector3(btnArr_Match[i].transform.localPosition.x, spr_Arrow.transform.localPosition.y, 0);

                // 按钮选中效果
                MatchBtnSelectedEff(i, isFirst);

                // Each label is switched off and on again after its text is set, which restarts
                // any component on it that reacts to being enabled. lab_Num shows ranking_Last for
                // every tier.
                lab_Num.text = String.Empty + BY_SpeedMatchProfile.ranking_Last;
                lab_Num.gameObject.SetActive(false);
                lab_Num.gameObject.SetActive(true);
                speedMatchAttri speedMatchAttr = BY_SpeedMatchProfile.GetSpeedMatchAttrByRoomType(roomType);
                // The label shows iGunMinBet from the match attributes, while the sign-up check in
                // OnClick uses BY_RoomProfiles.GetEnterMinGunBet.
                lab_Multiple.text = speedMatchAttr.iGunMinBet + String.Empty;
                lab_Multiple.gameObject.SetActive(false);
                lab_Multiple.gameObject.SetActive(true);
                lab_Cost.text = speedMatchAttr.iTicketPrice + String.Empty;
                lab_Cost.gameObject.SetActive(false);
                lab_Cost.gameObject.SetActive(true);
                // 初级比赛冠军提拔奖励
                if (BY_SpeedMatchProfile.ranking_Promotion == 1)
                {
                    // The promotion layout uses only the first award count.
                    lab_Award0.text = speedMatchAttr.lisAwardNums[0].ToString();
                    lab_Award0.gameObject.SetActive(false);
                    lab_Award0.gameObject.SetActive(true);
                }
                else
                {
                    // lisAwardIDs and lisAwardNums are read at indices 0..3, so each needs at
                    // least four entries. A slot whose count is 0 or less is hidden. Example:
                    // counts [100, 50, 0, 0] show only slots 1 and 2.
                    for (int i2 = 0; i2 < sprArr_Award.Count; i2++)
                    {
                        GameTools.SetGoodsIconUISprite(sprArr_Award[i2], speedMatchAttr.lisAwardIDs[i2], false);
                        labArr_Award[i2].text = speedMatchAttr.lisAwardNums[i2].ToString();
                        sprArr_Award[i2].transform.parent.gameObject.SetActive(false);
                        sprArr_Award[i2].transform.parent.gameObject.SetActive(true);
                        if (speedMatchAttr.lisAwardNums[i2] > 0)
                        {
                            JL_Parent_Arr[i2].SetActive(true);
                            Lab_Parent_Arr[i2].SetActive(true);
                        }
                        else
                        {
                            JL_Parent_Arr[i2].SetActive(false);
                            Lab_Parent_Arr[i2].SetActive(false);
                        }
                    }
                }
                break;
            }
        }
    }

    /**
     * MatchBtnSelectedEff
     * 比赛按钮选中效果
    */
    private void MatchBtnSelectedEff(int indexSelected, bool isFirst = false)
    {
        for (int i = 0; i < btnArr_Match.Length; i++)
        {
            // 比赛按钮选中效果
            bool isSelected = (i == indexSelected);
            // The selected tier's clip eff_FastMatch_bossN is set to loop and played; its
            // Animation is re-enabled because a first call may have disabled it.
            if (isSelected)
            {
                if (aniArr_MatchBtnEff[i] != null)
                {
                    aniArr_MatchBtnEff[i].enabled = true;

                    AnimationState ani_BG = aniArr_MatchBtnEff[i]["eff_FastMatch_boss" + (i + 1)];

                    if (ani_BG != null)
                    {
                        ani_BG.wrapMode = WrapMode.Loop;
                    }

                    aniArr_MatchBtnEff[i].Play();
                }
            }
            else
            {
                if (aniArr_MatchBtnEff[i] != null)
                {
                    // On a normal switch, a deselected clip is set to Once, so it finishes its
                    // current pass and stops. On the first call it is stopped and the component
                    // disabled at once.
                    if (isFirst == false)
                    {
                        AnimationState ani_BG = aniArr_MatchBtnEff[i]["eff_FastMatch_boss" + (i + 1)];
                        if (ani_BG != null)
                        {
                            ani_BG.wrapMode = WrapMode.Once;
                        }
                    }
                    else
                    {
                        aniArr_MatchBtnEff[i].Stop();

                        //停用动画播放
                        aniArr_MatchBtnEff[i].enabled = false;
                    }
                }
            }

            // Only the selected tier's effect object stays active.
            goArr_MatchBtnEff[i].SetActive(isSelected);


            // Each tier's tweens are reset to their start and run only on the selected tier; the
            // null check covers a tier with no cached tweeners.
            for (int j2 = 0; tweensArr_MatchBtnEff[i] != null && j2 < tweensArr_MatchBtnEff[i].Length; j2++)
            {
                tweensArr_MatchBtnEff[i][j2].ResetToBeginning();
                tweensArr_MatchBtnEff[i][j2].enabled = isSelected;
            }
        }
    }

    /**
	 * SendSignUp_FastMtchReq
	 */
    private void SendSignUpFastMtchReq()
    {
        BY_LbPlayerNode myPlayer = GDUtil.myPlay as BY_LbPlayerNode;
        // The chosen room type is stored on the player before the request is sent.
        myPlayer.m_iChosenRoomType = roomType_Selected;
        BY_LbHttpMsgReq.SendSignUpFastMtchReq(roomType_Selected);
    }

    /// <summary>
    /// 读取文本处理
    /// </summary>
    private void LabReadMoreFormLib()
    {
        // isReadFromLib comes from the base panel. When it is false, the prefab's own pictures and
        // texts stay unchanged.
        if (isReadFromLib == false)
            return;

        GameTools.SetPicUISprite(spr_font_libpic_1, "by_kss_cjf_title", true);
        GameTools.SetPicUISprite(spr_font_libpic_2, "by_kss_zjf_title", true);
        GameTools.SetPicUISprite(spr_font_libpic_3, "by_kss_gjf_title", true);
        GameTools.SetPicUISprite(spr_font_libpic_4, "by_kss_dsf_title", true);

        GameTools.SetPicUISprite(spr_font_signup_libpic, "by_drjs_btn_title", true);
        lab_libtext_1.text = TextLib.GetText("alert_418");
        lab_libtext_2.text = TextLib.GetText("alert_419");
        lab_libtext_3.text = TextLib.GetText("alert_420");
        lab_libtext_4.text = TextLib.GetText("alert_421");
       
        // A colon is appended to each left-hand caption.
        lab_left_libtext_1.text = TextLib.GetText("alert_162") + ":";
        lab_left_libtext_2.text = TextLib.GetText("alert_163") + ":";
        lab_left_libtext_3.text = TextLib.GetText("alert_164") + ":";
        
        GameTools.SetPicUISprite(spr_Rule, "by_drjs_btn2", true);
        GameTools.SetPicUISprite(spr_award_title_libpic, "by_drjs_sm_title1", true);
        GameTools.SetPicUISprite(spr_con_title_libpic, "by_drjs_sm_title2", true);
    }
    #endregion
}
