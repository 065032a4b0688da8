/*
 * Runs the club review panel, which has two tabs: pending join applications shown ten per page
 * with agree and refuse actions, and the club settings of flag, join way, minimum level and review
 * toggle. ShowUI resets the paging, asks the server for the application list, builds the flag
 * picker and copies the club's stored settings into the controls. Each click goes through OnClick,
 * which either sends an HTTP request or edits local picker state. Server replies reach the static
 * MsgResultDo, which updates BY_GlobalData.club_Self and redraws through the static self. The
 * static fields index, flagNum, loadTime and proposeID carry state between the click handlers and
 * the reply handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Sdk;
using PokerUtil;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// The static self is set in Awake and cleared in DestroyUI. The static request senders and
    /// MsgResultDo reach the live panel only through it.
    /// </summary>
    public class UI_FactionAudit : BY_BasePanel
    {
        /// <summary>
        /// ÀëºÏÑ¡Ôñ
        /// </summary>
        private enum choseType
        {
            /// <summary>
            /// One picker, panel_choselimit, serves both choices. type_Chose must be set before
            /// InitChoseWay runs, because it decides which list is built and how OnClick reads the
            /// item that was picked.
            /// </summary>
            Type_joinWay = 1,//ÁªÃËµÄÈëÃÅ·½Ê½
            Type_limint = 2,//Ñ¡Ôñ×îµÍ¼¶
        }


        /// <summary>
        /// ÁªÃËÈëÃÅ·½Ê½
        /// </summary>
        private enum joinWayType
        {
            /// <summary>
            /// Values 0 to 2 are the three join ways shown in the picker. Values 3 to 5 are the
            /// same ways with 3 added when tog_isAdjust is checked, so a level-based way with the
            /// toggle checked is sent as 1 + 3 = 4. btn_save adds the 3 and RefreshInfo takes it
            /// away again.
            /// </summary>
            Type_Free = 0,//×ÔÓÉ
            Type_lv = 1,//×îµÍµÈ¼¶
            Type_WeaponLevel = 2,//×îµÍÅÚ²Ú¼¶ÊýÆô¼Ç
            Type_NoAdjustFree = 3,//²»ÉóºË£¬×ÔÓÉ
            Type_NoAdjustLv = 4,//²»ÉóºË£¬×îµÍµÈ¼¶
            Type_NoAdjustWeapon = 5,//²»ÉóºË£¬×îµÍÅÚ²ÚµÈ¼¶
        }
        /// <summary>
        /// Holds the join way as 0 to 2 while the user edits, because RefreshInfo and the picker
        /// both store the plain value. btn_save briefly turns it into 0 to 5 for sending, and the
        /// LB_CLUB_EDIT reply copies that shifted value into club_Self.joinType.
        /// </summary>
        private static int index = 0;
        string[] joinType = new string[] { TextLib.GetText("alert_451"), TextLib.GetText("alert_452") };
        const string TAG = "UI_FactionAudit ";
        const string pfbName = "UI_FactionAudit";
        public static UI_FactionAudit self = null;
        public UIButton btn_close;
        public UIButton btn_onekeyagree;
        public UIButton btn_onekeyrefuse;
        UIButton[] topBtnArr = new UIButton[2];
        public UIScrollView listView;
        public UITable table;
        public UISprite spr_Clone;
        public UILabel lab_load;
        public UILabel lab_Tishi;

        /// <summary>
        /// Places application rows: row i sits at y = y_start - i * y_space, so i = 12 gives -20 -
        /// 960 = -980. The same spacing sets the scroll offset and the position of the loading
        /// label.
        /// </summary>
        int x_Start = 309;
        int y_start = -20;
        int y_space = 80;
        /// <summary>
        /// Is false only while a delayed RemoveLoad is pending. This stops OnDragFinished from
        /// moving forward more than one page before the current page has been redrawn.
        /// </summary>
        bool isloadOver = true;


        public UIPanel panel_Adjust;//ÉóºË
        public UIButton btn_lef;
        public UIButton btn_right;
        public UILabel lab_page;
        public UIButton btn_1;
        public UIButton btn_2;


        public UIPanel panel_Setting;//ÑéÖ¤
        public UIInput nameinput;
        public UIButton btn_chooseflag;//´ò¿ª±êÖ¾Ñ¡Ôñ½çÃæ
        public UIButton btn_chooseLv;
        public UIButton btn_chooseWay;//È«Ìå³ÉÔ±Ñ¡ÔñµÄÒÔºÎÖÖ·½Ê½½øÈëÁªÃË
        public UILabel lab_way;
        public UIInput lvlimitinput;//µÈ¼¶ÏÞÖÆ
        public UISprite spr_flag;//µ±Ç°µÄflag

        public UIPanel panel_choseflag;
        public UIButton btn_ok;//Ñ¡ÔñÍê±ÏµÄ
        public UISprite flag_clone;
        public UIScrollView scrollR_flag;
        public UITable table_flag;

        public UIPanel panel_choselimit;
        public UIScrollView scrollR_limit;
        public UITable table_limit;
        public UISprite limit_Clone;
        /// <summary>
        /// Places picker entries: entry i sits at y = -20 - 45 * i, so five entries run from -20
        /// down to -200.
        /// </summary>
        const int x_limitStart = 130;
        const int y_limitStart = -20;
        const int y_limitSpace = 45;
        public UISprite spr_Bg;
        public UILabel lab_Chooselv;

        public UISprite spr_flagBg;
        public UIButton btn_save;
        public UIButton btn_JieBang;

        public UIToggle tog_isAdjust;

        /// <summary>
        /// The flag number of the chosen flag. RefreshInfo seeds it from club_Self.num_Flag and a
        /// flag click changes it. Send_Set sends it, and the LB_CLUB_EDIT reply stores it back into
        /// club_Self.
        /// </summary>
        private static int flagNum = 1;
        /// <summary>
        /// The flag item that currently shows its spr_select highlight. InitFlagList sets it to the
        /// item at position num_Flag - 1, and a flag click reads it to clear the old highlight, so
        /// InitFlagList must have run before any flag click.
        /// </summary>
        private static GameObject flag_last;
        /// <summary>
        /// The picker entry highlighted last, so that the next pick can clear its spr_select.
        /// InitChoseWay destroys the entries, so this may point to a destroyed object, which Unity
        /// compares equal to null.
        /// </summary>
        private GameObject joinBtn;
        private choseType type_Chose;
        private bool isChoselimit = false;
        /// <summary>
        /// Cast from the join way value. RefreshInfo can leave it at 3 to 5, while a picker pick
        /// sets it to 0 to 2. btn_chooseLv checks it together with index.
        /// </summary>
        private joinWayType type_limitWay;
        /// <summary>
        /// The threshold sent as joinlv. Picking a join way resets it to 0, 10 or 30, picking a
        /// level sets it from the entry's position, and btn_save raises any value below 1 to 1.
        /// </summary>
        private int lvlimit;
        /// <summary>
        /// ID
        /// </summary>
        public static int proposeID;

        /// <summary>
        /// Head image taken from the row template in ShowUI. Each row is reset to it before its
        /// avatar download starts, so a row that is reused does not show the previous applicant's
        /// head.
        /// </summary>
        Texture default_Texture;

        /// <summary>
        /// While true, OnClick ignores every click. ShowUI sets it back to false each time the
        /// panel opens.
        /// </summary>
        public static bool isSending = false;

        /// <summary>
        /// Hidden holder under panel_Adjust. RefreshList moves spare ApplyItem_ rows here instead
        /// of destroying them.
        /// </summary>
        Transform temp_ApplyList;

        private UISprite sp_bg1;
        private UISprite sp_bg2;

        /// <summary>
        /// Zero-based page index of the application list, at ten applicants per page. Page p shows
        /// proposers[10p] through proposers[10p + 9], and ShowUI and both one-key replies reset it
        /// to 0.
        /// </summary>
        private static int loadTime = 0;

        /// <summary>
        /// Stores self, caches the tab background sprites and sets the fixed texts and sprites once
        /// per instance. Later code reads these cached child lookups and does not search for them
        /// again.
        /// </summary>
        public override void Awake()
        {
            self = this;
            base.Awake();
            // The holder that receives parked rows is hidden, so rows moved into it by RefreshList
            // do not render.
            temp_ApplyList = panel_Adjust.transform.FindChild("temp_MemberList");
            temp_ApplyList.gameObject.SetActive(false);

            // Hooks the end of a list drag, where the next page of applicants is loaded.
            listView.onDragFinished = OnDragFinished;
            sp_bg1 = btn_1.transform.FindChild("spr_bg").GetComponent<UISprite>();
            sp_bg2 = btn_2.transform.FindChild("spr_bg").GetComponent<UISprite>();
            GameTools.SetPicUISprite(btn_1.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_jlb_title_sqlb", true);
            GameTools.SetPicUISprite(btn_2.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_jlb_title_sz", true);
            panel_Setting.transform.FindChild("lab_badges").GetComponent<UILabel>().text = TextLib.GetText("alert_449");
            panel_Setting.transform.FindChild("lab_joinway").GetComponent<UILabel>().text = TextLib.GetText("alert_450");
            panel_Setting.transform.FindChild("lab_limitlv").GetComponent<UILabel>().text = TextLib.GetText("alert_453");
            nameinput.transform.FindChild("lab_Title").GetComponent<UILabel>().text = TextLib.GetText("alert_476");
            tog_isAdjust.transform.FindChild("lab_font").GetComponent<UILabel>().text = TextLib.GetText("alert_554");
            GameTools.SetPicUISprite(btn_onekeyagree.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_sqlb_btn_tg", true);
            GameTools.SetPicUISprite(btn_onekeyrefuse.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_sqlb_btn_jj", true);

            GameTools.SetPicUISprite(panel_Adjust.transform.FindChild("spr_top/spr_DJ").GetComponent<UISprite>(), "by_jlb_xm_dj", true);
            GameTools.SetPicUISprite(panel_Adjust.transform.FindChild("spr_top/spr_Handle").GetComponent<UISprite>(), "by_jlb_xm_cz", true);
            GameTools.SetPicUISprite(panel_Adjust.transform.FindChild("spr_top/spr_NC").GetComponent<UISprite>(), "by_jlb_xm_nc", true);
            GameTools.SetPicUISprite(panel_Adjust.transform.FindChild("spr_top/spr_XB").GetComponent<UISprite>(), "by_jlb_xm_xb", true);
        }

        public override void Start()
        {
            base.Start();
        }
        /// <summary>
        /// Fixed buttons are matched by reference. Rows and picker entries created at runtime are
        /// matched by object name (btn_agree, btn_refuse, flag_clone, limit_Clone), and their data
        /// is read from the Link component.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            CPrint.printString(TAG + "OnClick() go=" + go.name + ",isSending=" + isSending);
            if (isSending)
            {
                return;
            }
            if (go == btn_close.gameObject)
            {
                PlayUIOpenVClose(1, "Close");
            }
            else if (go == btn_onekeyagree.gameObject)
            {
                SendMsg_OneKeyAgree();
            }
            else if (go == btn_onekeyrefuse.gameObject)
            {
                SendMsg_OneKeyRefuse();
            }
            else if (go.name == "btn_agree")
            {
                // Agreeing to one application is blocked on the client once the club has 30
                // members. An alert is shown and no request is sent.
                if (BY_GlobalData.club_Self.memberCount >= 30)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_366"), null, null, false, null, 10, null, 0);

                    return;
                }
                // The Link that holds the applicant's Propose sits on the row, which is the
                // button's parent. InitApplyList or RefreshList bind it.
                Link l = go.transform.parent.GetComponent<Link>();
                if (l == null) return;
                object obj = l.LinkObject;
                if (obj == null) return;
                Propose p = (Propose)obj;
                SendMsg_AgreeApply(p.userID);
            }
            else if (go.name == "btn_refuse")
            {
                Link l = go.transform.parent.GetComponent<Link>();
                if (l == null) return;
                object obj = l.LinkObject;
                if (obj == null) return;
                Propose p = (Propose)obj;
                SendMsg_RefuseApply(p.userID);
            }
            else if (go == btn_1.gameObject)
            {
                // The two tabs swap their selected and unselected backgrounds and dots. Tab 1
                // shows the review panel and tab 2 shows the settings panel.
                GameTools.SetPicUISprite(sp_bg1, "by_jlb_title_xz_bg");
                GameTools.SetPicUISprite(sp_bg2, "by_jlb_title_wxz_bg");
                btn_1.transform.FindChild("spr_point").gameObject.SetActive(true);
                btn_2.transform.FindChild("spr_point").gameObject.SetActive(false);
                panel_Adjust.gameObject.SetActive(true);
                panel_Setting.gameObject.SetActive(false); 
            }
            else if (go == btn_2.gameObject)
            {
                GameTools.SetPicUISprite(sp_bg2, "by_jlb_title_xz_bg");
                GameTools.SetPicUISprite(sp_bg1, "by_jlb_title_wxz_bg");
                btn_1.transform.FindChild("spr_point").gameObject.SetActive(false);
                btn_2.transform.FindChild("spr_point").gameObject.SetActive(true);
                panel_Setting.gameObject.SetActive(true);
                panel_Adjust.gameObject.SetActive(false); 
            }
            else if (go == btn_chooseflag.gameObject)
            {
                panel_choseflag.gameObject.SetActive(true);
            }
            else if (go == spr_Bg.gameObject)
            {
                panel_choselimit.gameObject.SetActive(false);
            }
            else if (go == spr_flagBg.gameObject)
            {
                panel_choseflag.gameObject.SetActive(false);
            }
            else if (go == btn_lef.gameObject)
            {
                // Moving left wraps around. With 25 applicants there are 3 pages, so going left
                // from page 0 gives -1, which wraps to 2. When there is only one page the method
                // returns before redrawing.
                loadTime--;
                if (loadTime < 0)
                {
                    loadTime = (int)Math.Ceiling(BY_GlobalData.club_Self.proposers.Count / 10.0) - 1;
                }
                if ((int)Math.Ceiling(BY_GlobalData.club_Self.proposers.Count / 10.0) == 1)
                {
                    return;
                }
                RefrushMenberNum();
                InitApplyList();
            }
            else if (go == btn_right.gameObject)
            {
                // Moving right wraps around. With 25 applicants, going right from page 2 gives 3,
                // which equals the page count, so it wraps to 0.
                loadTime++;
                if (loadTime >= (int)Math.Ceiling(BY_GlobalData.club_Self.proposers.Count / 10.0))
                {
                    loadTime = 0;
                }
                if ((int)Math.Ceiling(BY_GlobalData.club_Self.proposers.Count / 10.0) == 1)
                {
                    return;
                }
                RefrushMenberNum();
                InitApplyList();
            }
            else if (go.name.Contains("flag_clone"))
            {
                // A flag pick only updates the preview sprite, flagNum and the highlight, then
                // closes the picker. Nothing is sent until btn_save.
                Link l = go.transform.GetComponent<Link>();

                if (l == null)
                {
                    Debug.LogError("Link不存在");
                    return;
                }

                object obj = l.LinkObject;
                if (obj == null)
                {
                    Debug.LogError("LinkObj不存在");
                    return;
                }

                FactionFlagData fd = (FactionFlagData)obj;

                PicLib.SetUISpriteByNum(spr_flag, fd.icon_flag);
                flagNum = fd.num;
                flag_last.transform.FindChild("spr_select").gameObject.SetActive(false);
                go.transform.FindChild("spr_select").gameObject.SetActive(true);
                flag_last = go;
                panel_choseflag.gameObject.SetActive(false);
            }
            else if (go.name.Contains("limit_Clone"))//ÈëÃÅ¼«ÏÞ
            {
                Link l = go.transform.GetComponent<Link>();

                if (l == null)
                {
                    Debug.LogError("Link不存在");
                    return;
                }

                object obj = l.LinkObject;
                if (obj == null)
                {
                    Debug.LogError("LinkObj不存在");
                    return;
                }

                // The Link holds the pair {entry position as a string, label text} that
                // InitChoseWay built.
                string[] str = (string[])obj;

                if (joinBtn != null)
                {
                    joinBtn.transform.FindChild("spr_select").gameObject.SetActive(false);
                }
                go.transform.FindChild("spr_select").gameObject.SetActive(true);
                joinBtn = go;

                // When a join way is picked, its position 0 to 2 is the joinWayType value. The
                // level label and lvlimit are reset to that way's first threshold: 0 for the free
                // way, 10 for the level way and 30 for the weapon way.
                if (type_Chose == choseType.Type_joinWay)
                {
                    type_limitWay = (joinWayType)int.Parse(str[0]);

                    index = int.Parse(str[0]);
                    lab_way.text = str[1];
                    lvlimit = 0;
                    lab_Chooselv.text = TextLib.GetText("alert_544");

                    if (type_limitWay == joinWayType.Type_lv)
                    {
                        lvlimit = 10;

                        lab_Chooselv.text = TextLib.GetText("alert_530", 10); 
                    }
                    else if (type_limitWay == joinWayType.Type_WeaponLevel)
                    {
                        lvlimit = 30;

                        lab_Chooselv.text = TextLib.GetText("alert_531", 30); 
                    }
                }
                else
                {
                    // When a level is picked, lvlimit is worked out from the entry's position
                    // alone, so this must match the labels built in InitChoseWay. For the level
                    // way it is 10, 20, 30, 40 or 50. For the weapon way, positions 0 to 4 give
                    // 30, 100, 300, 1000 and 3000, using integer division inside Pow.
                    int choseLV = int.Parse(str[0]);//Ñ¡µÄµÈ¼¶
                    lab_Chooselv.text = str[1];
                    CPrint.printString("choseLV = " + choseLV);
                    CPrint.printString("index = " + index);
                    if (index == (int)joinWayType.Type_lv)
                    {
                        lvlimit = 10 * (int.Parse(str[0]) + 1);
                    }
                    else if (index == (int)joinWayType.Type_WeaponLevel)
                    {
                        if ((choseLV + 1) % 2 == 0)
                        {
                            lvlimit = 100 * (int)Mathf.Pow(10, (choseLV - 1) / 2);
                        }
                        else
                        {
                            lvlimit = 30 * (int)Mathf.Pow(10, choseLV / 2);
                        }
                    }
                    CPrint.printString("lvlimit = " + lvlimit);
                }
                panel_choselimit.gameObject.SetActive(false);
            }
            else if (go == btn_chooseWay.gameObject)
            {
                // The picker is placed at y 40 when choosing the way and at y -40 when choosing
                // the level. type_Chose is assigned before InitChoseWay because that method reads
                // it.
                panel_choselimit.transform.localPosition = new Vector3(0, 40, 0);
                panel_choselimit.gameObject.SetActive(true);
                type_Chose = choseType.Type_joinWay;
                InitChoseWay();
            }
            else if (go == btn_chooseLv.gameObject)
            {
                CPrint.printString("index = " + index);
                // The level picker is refused with an alert while the way is free. Both the cast
                // and index are checked, because index is 0 or 3 for the free way depending on
                // whether the offset was already removed.
                if(type_limitWay == joinWayType.Type_Free || index == (int)joinWayType.Type_NoAdjustFree || index == (int)joinWayType.Type_Free)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_382"), null, null, false, null, 10, null, 0);
                    return;
                }
                panel_choselimit.transform.localPosition = new Vector3(0, -40, 0);
                panel_choselimit.gameObject.SetActive(true);
                type_Chose = choseType.Type_limint;
                InitChoseWay();
            }
            else if (go == btn_save.gameObject)
            {
                // Sets up the values to send: lvlimit is at least 1, and index goes back to 0 to 2
                // before 3 is added when the toggle is checked. For example, the level way with
                // the toggle checked sends 4. club_Self keeps its old settings until the
                // LB_CLUB_EDIT reply arrives.
                if (lvlimit < 1) lvlimit = 1;
                if (index >= 3) index -= 3;
                if (tog_isAdjust.value)
                {
                    CPrint.printString("已勾选自由加入");
                    index += 3;
                }

                CPrint.printString("UI_Faction.clubID = " + UI_Faction.clubID + ",flagNum =" + flagNum + ",index=" + index + "lvlimit = " + lvlimit + "BY_GlobalData.clubId_Self = " + BY_GlobalData.clubId_Self);
                Send_Set(UI_Faction.clubID, flagNum, index, lvlimit);
            }
            else if (go == btn_JieBang.gameObject)//ÇëÇó½â°ñ
            {
                // ShowUI hides this button. When it is clicked, the request is passed through
                // InsideMsgUtil with the code "-206".
                PokerCommon.Util.InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
            }
        } 

        private void RefreshTopButton()
        {
            for (int i = 0; i < topBtnArr.Length; i++)
            {
                UISprite spr_bg = topBtnArr[i].transform.FindChild("spr_bg").GetComponent<UISprite>();
            }
        }



        /// <summary>
        /// Rebuilds the picker entries: 3 for join ways and 5 for levels. Level labels depend on
        /// index, and for any index other than 1 or 2 the template's text is left in place. Each
        /// entry's Link gets {i, label} so that OnClick can read the position back.
        /// </summary>
        public void InitChoseWay()
        {
            Tools.DestroyChild(table_limit.transform);
            int itemCount = 0;
            if (type_Chose == choseType.Type_joinWay)
            {
                itemCount = 3;
            }
            else
            {
                itemCount = 5;
            }
            for (int i = 0; i < itemCount; i++)
            {
                GameObject item = GameObject.Instantiate(limit_Clone.gameObject);
                item.SetActive(true);
                item.transform.parent = table_limit.transform;
                item.transform.localPosition = new Vector3(x_limitStart, y_limitStart - i * y_limitSpace, 0);
                item.transform.localScale = Vector3.one;

                AddClick(item);
                UILabel lab = item.transform.FindChild("Label").GetComponent<UILabel>();
                if (type_Chose == choseType.Type_joinWay)
                {
                    if (i == 0)
                    {
                        lab.text = TextLib.GetText("alert_451");
                    }
                    if (i == 1)
                    {
                        lab.text = TextLib.GetText("alert_452");
                    }
                    if (i == 2)
                    {
                        lab.text = TextLib.GetText("alert_529");
                    }
                }
                else
                {
                    // Uses the same formulas as OnClick: 10 * (i + 1) for the level way, and 30,
                    // 100, 300, 1000, 3000 for the weapon way. If either place changes, the shown
                    // label and the sent lvlimit no longer agree.
                    if (index == (int)joinWayType.Type_lv)
                    {
                        lab.text = TextLib.GetText("alert_530", 10 * (i + 1));
                    }
                    else if (index == (int)joinWayType.Type_WeaponLevel)
                    {
                        if ((i + 1) % 2 == 0)
                        {
                            lab.text = TextLib.GetText("alert_531", 100 * Mathf.Pow(10, (i - 1) / 2));
                        }
                        else
                        {
                            lab.text = TextLib.GetText("alert_531", 30 * Mathf.Pow(10, i / 2));
                        }
                    }
                }

                string[] temp = new string[] { i.ToString(), lab.text };//0Îª id£¬1ÎªÎÄ×Ö

                Link l = item.GetComponent<Link>();
                if (l == null) item.AddComponent<Link>().LinkObject = temp;
                else l.LinkObject = temp;
            }
        }

        /// <summary>
        /// Writes "page/pages", where the page count is never below 1: 0 applicants gives "1/1" and
        /// 23 gives 3 pages. The dot on UI_Faction's audit button is shown only when there are
        /// applicants and the member count is below the capacity FactionData gives for the club's
        /// level.
        /// </summary>
        public void RefrushMenberNum()
        {
            int a = 0;
            int c = BY_GlobalData.club_Self.proposers.Count;

            if (c == 0)
            {
                a = 1;
            }
            else
            {
                a = (int)Math.Ceiling((double)c / 10.0);
            }
            lab_page.text = (loadTime + 1) + "/" + a;

            if (BY_GlobalData.club_Self.proposers.Count <= 0)
            {
                UI_Faction.self.btn_audit.transform.FindChild("spr_point").gameObject.SetActive(false);
            }
            else if (BY_GlobalData.club_Self.memberCount >= FactionData.GetFactionDataByLv(BY_GlobalData.club_Self.lv).memberCount)
            {
                UI_Faction.self.btn_audit.transform.FindChild("spr_point").gameObject.SetActive(false);
            }
            else
            {
                UI_Faction.self.btn_audit.transform.FindChild("spr_point").gameObject.SetActive(true);
            }

        }
        /// <summary>
        /// Runs after one applicant is removed. It does not rebuild the page: it moves surplus
        /// table children out and rebinds the rows that stay. pageCount counts applicants from the
        /// start of the page without capping at 10, so with 5 rows on page 0 and 4 applicants left,
        /// one row is moved and four are rebound to proposers[0] through proposers[3].
        /// </summary>
        public void RefreshList()
        {
            CPrint.printString("table.transform.childCount = " + table.transform.childCount + ",BY_GlobalData.club_Self.proposers.Count =" + BY_GlobalData.club_Self.proposers.Count);
            #region »ØÊÕÀàÐÍ==lab_clone »ò ApplyItem_£¬»ØÊÕµ½lab²»ÖØ¸´Áì£¬applyItem ÖØ¸´Ê¹ÓÃ¼õÉÙÊµÀý»¯
            int pageStart = loadTime * 10;
            int pageCount = Mathf.Max(0, BY_GlobalData.club_Self.proposers.Count - pageStart);
            if (table.transform.childCount > pageCount)
            {
                int childNum = table.transform.childCount - pageCount;
                for (int i = 0; i < childNum; i++)
                {
                    Transform trans = table.transform.GetChild(table.transform.childCount - 1 - i);
                    if (trans.gameObject.name.Contains("lab_clone"))
                    {
                        trans.parent = self.transform;
                    }
                    else if (trans.gameObject.name.Contains("ApplyItem_"))
                    {
                        trans.parent = temp_ApplyList.transform;
                    }
                }
            }
            #endregion
            if (BY_GlobalData.club_Self.proposers == null || BY_GlobalData.club_Self.proposers.Count == 0)
            {
                lab_Tishi.text = TextLib.GetText("alert_376");
                lab_Tishi.gameObject.SetActive(true);
            }
            else
            {
                lab_Tishi.gameObject.SetActive(false);
            }

            // With three rows or fewer, the list springs back to its top offset of (-50, 0).
            if (table.transform.childCount <= 3)
            {
                SpringPanel.Begin(listView.gameObject, new Vector3(-50, 0, 0), 100);
            }
             
            // Row i is bound to proposers[pageStart + i], counted from the start of the current
            // page.
            for (int i = 0; i < table.transform.childCount; i++)
            {
                GameObject item = table.transform.GetChild(i).gameObject;
                Transform UI_trans = item.transform;
                Propose propose = BY_GlobalData.club_Self.proposers[pageStart + i];
                UIButton btn_agree = UI_trans.FindChild("btn_agree").GetComponent<UIButton>();
                UIButton btn_refuse = UI_trans.FindChild("btn_refuse").GetComponent<UIButton>();
                UITexture head_sprBg_head_tex = UI_trans.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();//Í·ÏñÍ¼Æ¬

                UILabel lab_lv = UI_trans.FindChild("lab_lv").GetComponent<UILabel>();//µÈ¼¶
                UILabel lab_name = UI_trans.FindChild("lab_name").GetComponent<UILabel>();//ÐÕÃû
                UISprite spr_sex = UI_trans.FindChild("spr_sex").GetComponent<UISprite>();//ÐÔ±ð
                UILabel lab_vip = UI_trans.FindChild("head_sprBg/spr_vip/lab_vip").GetComponent<UILabel>();//vipÐÅÏ¢

                lab_lv.text = "Lv." + propose.lv;
                lab_name.text = propose.nickName;
                GameTools.SetLabText_LimitW(lab_name, 140, 100);
                lab_vip.text = propose.lv_vip + "";
                if (propose.sex == 1)
                    PicLib.SetUISpriteByNum(spr_sex, "by_lobby_rank_female");
                else
                    PicLib.SetUISpriteByNum(spr_sex, "by_lobby_rank_male");

                // The default head is set first, because this row may have shown another applicant
                // before the new download finishes.
                head_sprBg_head_tex.mainTexture = default_Texture;

                FriendManage.DownloadFriendHead(propose.headIconUrl, null, head_sprBg_head_tex, null, true);


                // Rebinding the Link makes agree and refuse on this row act on the applicant now
                // shown in it.
                Link l = item.GetComponent<Link>();
                if (l == null) item.AddComponent<Link>().LinkObject = propose;
                else l.LinkObject = propose;
            }

            //Èç¹ûÏÔÊ¾Àä±ù°úµÄÏÔÊ¾Êý×ÖµÄÈËÊý²»ÊÇÊµ¼ÊÉêÇëµÄÈËÊý£¬ÄÇÃ´ÐèÒªË¢ÐÂÀä±ù°úÈËÊýÊýÁ¿¡£
        }

        /// <summary>
        /// Creates one item per FactionFlagData and stores the data in the item's Link for OnClick.
        /// The item at position num_Flag - 1 is highlighted, which assumes flag numbers start at 1
        /// and follow the list order. The table is repositioned and the scroll view is refreshed on
        /// every pass of the loop.
        /// </summary>
        public void InitFlagList()
        {
            List<FactionFlagData> tempFlag = FactionData.GetAllFactionFlagData();
            
            Tools.DestroyChild(table_flag.transform);
            for (int i = 0; i < tempFlag.Count; i++)
            {
                GameObject item = GameObject.Instantiate(flag_clone.gameObject);
                item.SetActive(true);
                item.transform.parent = table_flag.transform;
                item.transform.localScale = Vector3.one;

                PicLib.SetUISpriteByNum(item.transform.GetComponent<UISprite>(), tempFlag[i].icon_flag);
                AddClick(item);
                Link l = item.GetComponent<Link>();
                if (l == null) item.AddComponent<Link>().LinkObject = tempFlag[i];
                else l.LinkObject = tempFlag[i];

                if (i == (BY_GlobalData.club_Self.num_Flag - 1))
                {
                    flag_last = item;
                    flag_last.transform.FindChild("spr_select").gameObject.SetActive(true);
                }
                table_flag.GetComponent<UITable>().repositionNow = true;
                GameTools.SetUIScrollViewScroll(scrollR_flag.GetComponent<UIScrollView>(), table_flag.transform, 8);
            }
        }
        /// <summary>
        /// ³õÊ¼»¯ÉêÇëÁÐ±í
        /// </summary>
        public void InitApplyList()
        {
            // With no applicants it shows the empty tip and returns without clearing the table.
            // The one-key replies destroy the rows themselves before calling this method.
            if (BY_GlobalData.club_Self.proposers == null || BY_GlobalData.club_Self.proposers.Count == 0)
            {
                lab_Tishi.text = TextLib.GetText("alert_376");
                lab_Tishi.gameObject.SetActive(true);
                return;
            }
            else
            {
                lab_Tishi.gameObject.SetActive(false);
            }
            // Rebuilds only the current page, rows 10 * loadTime up to min(count, 10 * (loadTime +
            // 1)) - 1. With 23 applicants and loadTime 2, that is rows 20 to 22.
            Tools.DestroyChild(table.transform);

            int end = Mathf.Min(BY_GlobalData.club_Self.proposers.Count, (1 + loadTime) * 10);
            for (int i = loadTime * 10; i < end; i++)
            {
                // The y position uses the absolute index i and not the row within the page, so
                // page 2 starts at y = -20 - 20 * 80 = -1620. The spring offset below makes up for
                // this.
                Vector3 trans = Tools.GetVector3(x_Start, y_start - i * y_space, 0);
                GameObject item = Tools.Instantiate(spr_Clone.gameObject, table.transform, trans);
                // The name joins loadTime and i as strings (1 and 12 give "112") before passing
                // through str2int and addPrefix with "0" and 4. RefreshList finds rows to move by
                // the "ApplyItem_" part of the name.
                item.name = "ApplyItem_" + Tools.addPrefix(Tools.str2int(loadTime + "" + i), "0", 4);
                item.SetActive(true);
                Transform UI_trans = item.transform;
                Propose propose = BY_GlobalData.club_Self.proposers[i];
                UIButton btn_agree = UI_trans.FindChild("btn_agree").GetComponent<UIButton>();
                UIButton btn_refuse = UI_trans.FindChild("btn_refuse").GetComponent<UIButton>();
                UITexture head_sprBg_head_tex = UI_trans.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();//Í·ÏñÍ¼Æ¬

                UILabel lab_lv = UI_trans.FindChild("lab_lv").GetComponent<UILabel>();//µÈ¼¶
                UILabel lab_name = UI_trans.FindChild("lab_name").GetComponent<UILabel>();//ÐÕÃû
                UISprite spr_sex = UI_trans.FindChild("spr_sex").GetComponent<UISprite>();//ÐÔ±ð
                UILabel lab_vip = UI_trans.FindChild("head_sprBg/spr_vip/lab_vip").GetComponent<UILabel>();//vipÐÅÏ¢

                lab_lv.text = "Lv." + propose.lv;
                lab_name.text = propose.nickName;
                GameTools.SetLabText_LimitW(lab_name, 140, 100);
                lab_vip.text = propose.lv_vip + "";
                if (propose.sex == 1)
                    PicLib.SetUISpriteByNum(spr_sex, "by_lobby_rank_female");
                else
                    PicLib.SetUISpriteByNum(spr_sex, "by_lobby_rank_male");
                
                // The buttons are registered here, and their clicks reach OnClick matched by name.
                AddClick(btn_agree.gameObject);
                AddClick(btn_refuse.gameObject);

                    head_sprBg_head_tex.mainTexture = default_Texture;

                    FriendManage.DownloadFriendHead(propose.headIconUrl, null, head_sprBg_head_tex, null, true);
               

                Link l = item.GetComponent<Link>();
                if (l == null) item.AddComponent<Link>().LinkObject = propose;
                else l.LinkObject = propose;
            }
            table.repositionNow = true;

            // Page 0 springs to (-50, 0). Any later page springs to 550 + (loadTime - 1) * 800, so
            // page 2 gives y 1350.
            if (loadTime == 0)
            {
                SpringPanel.Begin(listView.gameObject, new Vector3(-50, 0, 0), 100);
            }
            else
            {
                SpringPanel.Begin(listView.gameObject, new Vector3(-50, 550 + (loadTime - 1) * 10 * y_space, 0), 100);
            }
            GameTools.SetUIScrollViewScroll(listView, table.transform, 3);
        }

        /// <summary>
        /// »¬¶¯½áÊø
        /// </summary>
        private void OnDragFinished()
        {
            // Runs only after a drag finishes at an edge with a positive direction. The next page
            // loads only if more applicants exist beyond it: with 25 applicants, page 0 moves to
            // page 1, while page 2 stays because 25 is not greater than 30.
            if (listView.dir > 0 && listView.isDragFinished && listView.isToTopOrBottom)
            {
                CPrint.printError(TAG + "向下到底了");
                if (isloadOver && BY_GlobalData.club_Self.proposers.Count > (loadTime + 1) * 10)
                {
                    lab_load.gameObject.SetActive(true);
                    lab_load.transform.parent = table.transform;
                    // The loading label is placed under the table, just below the last row of the
                    // current page. On page 0 that is y = -20 - 10 * 80 = -820.
                    lab_load.transform.localPosition = new Vector3(x_Start, y_start - (loadTime + 1) * 10 * y_space);
                    lab_load.transform.localScale = Vector3.one;
                    loadTime += 1;
                    isloadOver = false;
                    // Invoke finds RemoveLoad by its name as a string, so renaming that method
                    // stops the page from ever loading. The page loads after two seconds.
                    Invoke("RemoveLoad", 2);
                }
            }
        }
        /// <summary>
        /// Moves the loading label back under the panel before InitApplyList clears the table's
        /// children, so the label is not removed with them. It then draws the page that loadTime
        /// now points to and allows another load.
        /// </summary>
        public void RemoveLoad()
        {
            lab_load.transform.parent = self.transform;
            lab_load.gameObject.SetActive(false);
            InitApplyList();
            isloadOver = true;
        }

        /// <summary>
        /// Copies the club's stored settings into the controls. The join type 0 to 5 sets the
        /// toggle (on for 3 or more) and the way and level labels. index then drops back to 0 to 2,
        /// while type_limitWay keeps the raw value. For example, a stored 4 turns the toggle on,
        /// shows the level-way labels with lvlimit, sets index to 1 and leaves type_limitWay as
        /// Type_NoAdjustLv.
        /// </summary>
        private void RefreshInfo()
        {
            flagNum = BY_GlobalData.club_Self.num_Flag;
            FactionFlagData flagData = FactionData.GetFactionFlagByNum(BY_GlobalData.club_Self.num_Flag);
            PicLib.SetUISpriteByNum(spr_flag, flagData.icon_flag);
            nameinput.value = BY_GlobalData.club_Self.name_Club;
            type_limitWay = (joinWayType)BY_GlobalData.club_Self.joinType;
            index = BY_GlobalData.club_Self.joinType;
            lvlimit = BY_GlobalData.club_Self.lvlimit;

            if (index >= 3)
            {
                tog_isAdjust.value = true;
            }
            else
            {
                tog_isAdjust.value = false;
            }

            CPrint.printString("index = " + index);
            if (index == 0 || index == 3)
            {
                lab_way.text = TextLib.GetText("alert_451");
                lab_Chooselv.text = TextLib.GetText("alert_544");

            }
            else if (index == 1 || index == 4)
            {
                lab_way.text = TextLib.GetText("alert_452");
                lab_Chooselv.text = TextLib.GetText("alert_530", BY_GlobalData.club_Self.lvlimit);
            }
            else if (index == 2 || index == 5)
            {
                lab_way.text = TextLib.GetText("alert_529");
                lab_Chooselv.text = TextLib.GetText("alert_531", BY_GlobalData.club_Self.lvlimit);
            }
            if (index >= 3) index -= 3;
        }

        public override void HideUI()
        {
            base.HideUI();
        }
        /// <summary>
        /// Like RemoveLoad, moves lab_load out of the table before the rows are cleared, then hides
        /// the panel.
        /// </summary>
        public void Close()
        {
            lab_load.transform.parent = self.transform;
            Tools.DestroyChild(table.transform);
            HideUI();
        }
        /// <summary>
        /// After this, self is null, and code that reads self, such as MsgResultDo, finds no panel.
        /// </summary>
        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        /// <summary>
        /// Drops the applicant of the last single agree or refuse request and redraws, the same
        /// steps as a successful refuse.
        /// </summary>
        public void CallBackError()
        {
            BY_GlobalData.club_Self.RemoveApplyBoy(proposeID);
            RefreshList();
            RefrushMenberNum();
        }

        /// <summary>
        /// Resets the click guard and the page, opens on the review tab and takes the default head
        /// from the template before any rows are built. The application list request is answered
        /// later in MsgResultDo, which draws the rows. The name input is disabled, so this panel
        /// cannot edit the club's name.
        /// </summary>
        public override void ShowUI(object objEx)
        {

            base.ShowUI(objEx);
            isSending = false;
            loadTime = 0;

            btn_JieBang.gameObject.SetActive(false);
            GameTools.SetPicUISprite(sp_bg1, "by_jlb_title_xz_bg");
            GameTools.SetPicUISprite(sp_bg2, "by_jlb_title_wxz_bg");
            btn_1.transform.FindChild("spr_point").gameObject.SetActive(true);
            btn_2.transform.FindChild("spr_point").gameObject.SetActive(false);
            panel_Adjust.gameObject.SetActive(true);
            panel_Setting.gameObject.SetActive(false);

            default_Texture = spr_Clone.transform.FindChild("head_sprBg/head_tex").GetComponent<UITexture>().mainTexture;

            //ÏÔÊ¾ÉóºËÐÅÏ¢
            SendMsg_GetApplyLsit(UI_Faction.clubID);

            InitFlagList();

            RefreshInfo();

            nameinput.enabled=false;

            PlayUIOpenVClose(0, null);

        }

        /// <summary>
        /// ·¢ËÍ»ñÈ¡ÉóºËÐÅÏ¢µÄÇëÇó
        /// </summary>
        public static void SendMsg_GetApplyLsit(int clubID)
        {
            // Asks for the club's pending applications. The reply, LB_CLUB_APPLY_INFO, replaces
            // club_Self.proposers in MsgResultDo.
            CPrint.printString(TAG + "SendMsg_GetApplyLsit clubID = " + clubID);
            sendMsg msg = new sendMsg();
            msg.clubID = clubID;
            BY_LbHttpMsgReq.HttpSendMsg((byte)CMD_LB_ADDTIONAL.LB_CLUB_APPLY_INFO, msg);

        }

        /// <summary>
        /// ·¢ËÍÍ¬ÒâÉêÇëµÄÇëÇó
        /// </summary>
        public static void SendMsg_AgreeApply(int applyID)
        {
            CPrint.printString(TAG + "SendMsg_AgreeApply applyID = " + applyID);
            sendMsg msg = new sendMsg();
            msg.clubID = applyID;
            // The applicant's userID goes out in the clubID field of sendMsg. proposeID records it
            // so the reply can remove that applicant, and a second request sent before the reply
            // overwrites it.
            proposeID = applyID;
            BY_LbHttpMsgReq.HttpSendMsg((byte)CMD_LB_ADDTIONAL.LB_CLUB_AGREE_APPLY, msg);
        }
        /// <summary>
        /// ·¢ËÍ²»Í¬ÒâÉêÇëµÄÇÖÉêÇëµÄÇëÇó
        /// </summary>
        public static void SendMsg_RefuseApply(int applyID)
        {
            CPrint.printString(TAG + "SendMsg_RefuseApply applyID = " + applyID);
            sendMsg msg = new sendMsg();
            msg.clubID = applyID;
            // The same pattern as agree: the userID is carried in clubID and recorded in proposeID
            // for the reply handler.
            proposeID = applyID;
            BY_LbHttpMsgReq.HttpSendMsg((byte)CMD_LB_ADDTIONAL.LB_CLUB_REFUSE_APPLY, msg);
        }
        /// <summary>
        /// ÒâÔ¸ËùÓÐÉêÇë
        /// </summary>
        public static void SendMsg_OneKeyAgree()
        {
            CPrint.printString(TAG + "SendMsg_OneKeyAgree ");
            // The one-key requests send only the message header. The server works out which
            // applications are affected.
            sendMsg_OneKey msg = new sendMsg_OneKey();
            BY_LbHttpMsgReq.HttpSendMsg((byte)CMD_LB_ADDTIONAL.LB_CLUB_ONEKEY_AGREE_APPLY, msg);

        }
        /// <summary>
        /// ¾Ü¾øËùÓÐÉêÇë
        /// </summary>
        public static void SendMsg_OneKeyRefuse()
        {
            CPrint.printString(TAG + "SendMsg_OneKeyRefuse ");
            sendMsg_OneKey msg = new sendMsg_OneKey();
            BY_LbHttpMsgReq.HttpSendMsg((byte)CMD_LB_ADDTIONAL.LB_CLUB_ONEKEY_REFUSE_APPLY, msg);
        }

        /// <summary>
        /// Sends flag, join way (0 to 5) and level threshold in the order the fields of sendMsg_Set
        /// are declared. club_Self is updated only when the LB_CLUB_EDIT reply arrives.
        /// </summary>
        public  void Send_Set(int clubID, int num, int joinType, int lv)
        {
            CPrint.printString("Send_Set");
            sendMsg_Set msg = new sendMsg_Set();
            msg.clubID = clubID;
            msg.flagindex = num;
            msg.joinway = joinType;
            msg.joinlv = lv;
            BY_LbHttpMsgReq.HttpSendMsg((byte)CMD_LB_ADDTIONAL.LB_CLUB_EDIT, msg);
        }

        /// <summary>
        /// »Øµ÷
        /// </summary>
        /// <param name="byMsgType"></param>
        /// <param name="pMsg"></param>
        public static void MsgResultDo(int byMsgType, byte[] pMsg)
        {
            // Dispatches on the command byte. Each branch handles the reply to one of the senders
            // above.
            if (byMsgType == (int)CMD_LB_ADDTIONAL.LB_CLUB_APPLY_INFO)//»ñÈ¡ÉêÇëÐÅÏ¢½á¹û
            {
                // An empty payload is ignored and the current list is left as it is.
                if (pMsg == null || pMsg.Length <= 0) { return; }
                int startIndex = 0;
                // A Msg_result header comes first: iResult 0 means success, and mCount is the
                // number of applicant records after it.
                Msg_result result = pMsg.ToObject<Msg_result>(ref startIndex);
                CPrint.printString("iResult=" + result.iResult);
                CPrint.printString("mCount=" + result.mCount);

                // The list is cleared before iResult is checked, so a failed reply leaves
                // club_Self with no applicants and the panel is not redrawn.
                BY_GlobalData.club_Self.proposers.Clear();
                if (result.iResult == 0)
                {
                    // Records are read at a fixed stride. Record i starts at size(Msg_result) + i
                    // * size(applyInfo), and startIndex is reset to that offset each time instead
                    // of relying on where ToObject left it.
                    int mSize = XConvert.GetObjectSize<Msg_result>();
                    int iSize = XConvert.GetObjectSize<applyInfo>();
                    int offset = mSize;
                    startIndex = offset;
                    for (int i = 0; i < result.mCount; i++)
                    {
                        applyInfo info = pMsg.ToObject<applyInfo>(ref startIndex);
                        info.Print();

                        Propose propose = new Propose();
                        propose.userID = info.userID;
                        propose.nickName = info.nickName;
                        propose.lv = info.lv;
                        propose.lv_vip = info.lv_vip;
                        propose.headIconUrl = info.headiconurl;
                        BY_GlobalData.club_Self.AddApplyBoy(propose);
                        offset += iSize;
                        startIndex = offset;
                    }
                    // When the panel is visible, the page and the page label are redrawn.
                    // Otherwise only the dot on UI_Faction's audit button is set, from mCount
                    // alone. This path relies on UI_Faction.self existing.
                    if (self != null && self.gameObject != null && self.gameObject.activeSelf)
                    {
                        self.InitApplyList();
                        self.RefrushMenberNum();
                    }
                    else
                    {
                        if (result.mCount > 0)
                        {
                            UI_Faction.self.btn_audit.transform.FindChild("spr_point").gameObject.SetActive(true);
                        }
                        else
                        {
                            UI_Faction.self.btn_audit.transform.FindChild("spr_point").gameObject.SetActive(false);
                        }

                    }
                }
            }
            else if (byMsgType == (int)CMD_LB_ADDTIONAL.LB_CLUB_AGREE_APPLY)//Í¬ÒâÉêÇë
            {
                // A successful agree removes the applicant in proposeID, counts one more member,
                // rebinds the rows that stay and refreshes the club info and the page label.
                BY_GlobalData.club_Self.RemoveApplyBoy(proposeID);
                BY_GlobalData.club_Self.memberCount++;
                self.RefreshList();
                UI_Faction.self.RefreshClubInfo();
                self.RefrushMenberNum();
            }
            else if (byMsgType == (int)CMD_LB_ADDTIONAL.LB_CLUB_REFUSE_APPLY)//²»Í¬ÒâÉêÇë
            {
                BY_GlobalData.club_Self.RemoveApplyBoy(proposeID);
                self.RefreshList();
                self.RefrushMenberNum();
            }
            else if (byMsgType == (int)CMD_LB_ADDTIONAL.LB_CLUB_ONEKEY_AGREE_APPLY)//ÒâÔ¸ËùÓÐÉêÇë
            {
                if (pMsg == null || pMsg.Length <= 0) { return; }
                int startIndex = 0;
                Msg_result result = pMsg.ToObject<Msg_result>(ref startIndex);
                CPrint.printString("iResult=" + result.iResult);
                CPrint.printString("mCount=" + result.mCount);

                // After a one-key agree, the member count grows by the mCount the server reports.
                // The list is emptied and the page goes back to 0, so InitApplyList shows the
                // empty tip.
                BY_GlobalData.club_Self.memberCount += result.mCount;
                BY_GlobalData.club_Self.proposers.Clear();
                Tools.DestroyChild(self.table.transform);
                loadTime = 0;
                self.InitApplyList();
                self.RefrushMenberNum();
                UI_Faction.self.RefreshClubInfo();

            }
            else if (byMsgType == (int)CMD_LB_ADDTIONAL.LB_CLUB_ONEKEY_REFUSE_APPLY)//¾Ü¾øËùÓÐÉêÇë
            {
                // A one-key refuse reads no payload. It empties the list and clears the rows the
                // same way as a one-key agree, but leaves the member count unchanged.
                BY_GlobalData.club_Self.proposers.Clear();
                Tools.DestroyChild(self.table.transform);
                loadTime = 0;
                self.InitApplyList();
                self.RefrushMenberNum();
            }
            else if (byMsgType == (int)CMD_LB_ADDTIONAL.LB_CLUB_EDIT)
            {
                // The settings are committed from the panel's current flagNum, lvlimit and index
                // (0 to 5) at the time the reply arrives, not from the values sent in the request.
                BY_LbTipsPanel.self.DisplayMainTips(TextLib.GetText("alert_534"));
                BY_GlobalData.club_Self.num_Flag = flagNum;
                BY_GlobalData.club_Self.lvlimit = self.lvlimit;
                BY_GlobalData.club_Self.joinType = index;
            }
        }

        #region ½á¹¹ÌåÉùÃ÷
        /// <summary>
        /// Sequential layout keeps fields in declaration order, and the message converter relies on
        /// that order. Reordering or inserting fields changes the request format.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class sendMsg
        {
            /// <summary>
            /// Every request starts with the shared lobby header.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int clubID;//¹«»áID
        }

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_OneKey
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }
        [StructLayout(LayoutKind.Sequential)]
        class Msg_result
        {
            /// <summary>
            /// The reply header read first by MsgResultDo. mCount controls how many applyInfo
            /// records are parsed after it.
            /// </summary>
            public int iResult;
            public int mCount;
        }

        /// <summary>
        /// ÉêÇëÈËÐÅÏ¢
        /// </summary>
        public class applyInfo
        {
            /// <summary>
            /// An applicant record read straight from the reply at a fixed size. MsgResultDo copies
            /// it into a Propose before the rest of the panel uses it.
            /// </summary>
            public int userID; //int userID
            [MyAttribute(64)]
            public string nickName;
            public int lv;//ÆäËûÈ«²¿ÓÃÌØÊâµÄ£¬
            public int sex;
            public int lv_vip;
            [MyAttribute(256)]
            public string headiconurl;

            public void Print()
            {
                // Writes every field of one record to the log, which MsgResultDo calls for each
                // record it parses.
                CPrint.printString(TAG + string.Format("申请人信息 userID = {0},nickName={1},lv = {2},sex = {3},lv_vip ={4},headiconurl ={5}", userID, nickName, lv, sex, lv_vip, headiconurl));
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_Set
        {
            /// <summary>
            /// joinway carries 0 to 5 including the review offset, and joinlv is at least 1 because
            /// btn_save clamps it.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int clubID;
            public int flagindex;
            public int joinway;
            public int joinlv;
        }
        #endregion

       

    }
}
