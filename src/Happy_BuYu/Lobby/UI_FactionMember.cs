/*
 * Runs the club member panel. It asks the server for the roster, parses the binary replies into
 * BY_GlobalData.club_Self.homeboys, and builds ten-row pages of member rows in either a browse
 * list or a management list. OnClick routes every click, and row controls find their member
 * through a Link component that InitMemberList attaches to each row. Promote/demote, removing up
 * to five members, leaving and editing the notice each open a confirm dialog whose callback sends
 * a request. The static HandleInfoRes then updates the shared club data and redraws the panel when
 * each reply arrives.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using Happy_BuYu.GlobalVO;
using PokerCommon.Model.Msg;
using PokerCommon.Model;
using Sdk;
using PokerCommon;
using PokerCommon.Util;
using System.Collections.Generic;
using PokerUtil;
using Happy_BuYu.UITool;
using Happy_BuYu.Lobby;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Panel with one live instance reached through the static self field. Static fields (loadTime,
    /// isAdjust, removeIDArr, member, go_btn) carry paging, mode and selection state between
    /// OnClick, the confirm callbacks and the static reply handler.
    /// </summary>
    public class UI_FactionMember : BY_BasePanel
    {
        // 日志
        private const string TAG = "UI_FactionMember ";
        private const string pfbName = "UI_FactionMember";
        //实例
        public static UI_FactionMember self = null;

        //成员列表
        public UIButton btn_close;
        public UIButton btn_back;
        public UIButton btn_exit;
        public UIButton btn_remove;
        public UIButton btn_manage;
        public UIButton btn_lef;
        public UIButton btn_right;
        public UILabel lab_CurPage;
        public UILabel lab_TotlePage;	
        public UIPanel panel_Member;
        public UIScrollView scrollR_Member;
        public UITable table_Member;

        //管理列表
        public UIPanel panel_Manage;
        public UIScrollView scrollR_Manage;
        public UITable table_Manage;

        public UISprite Member_Clone;
        public UISprite Manage_Clone;

        public UILabel lab_Notice;

        public UIButton btn_cancle;
        public UIButton btn_ok;
        public UIButton btn_tishiclose;
        public UILabel lab_tishi;
        public UILabel lab_load;
        public UILabel lab_MemberCount;
        //member_Info
        public static bool isSending = false;
        public UISprite spr_ClubBg;
        public UILabel lab_MemberName;
        public UILabel lab_Day;
        public UILabel lab_Week;
        public UILabel lab_Membervip;
        public UISprite spr_Membersex;
        public UITexture head_Membertex;
        /// <summary>
        /// Row layout for the browse list: x of each row, y of the first row, and the vertical step
        /// between rows. The manage list uses x 437 and y -43 with the same 82 step.
        /// </summary>
        private int x_start = 305;
        private int y_start = -55;
        private int y_space = 82;
        /// <summary>
        /// Pager holder. Manage mode moves it to (105, -13), and browse mode and ShowUI put it back
        /// at zero.
        /// </summary>
        private Transform temp_page = null;
        /// <summary>
        /// Hidden container looked up in Awake. RefreshMemList and BackupHomeBoy reparent rows here
        /// to take them out of the visible table without destroying them.
        /// </summary>
        private Transform temp_MemberList = null;
        /// <summary>
        /// Filled by BackupHomeBoy with the rows it moves out of table_Member.
        /// </summary>
        private List<GameObject> list_HomeBoys = new List<GameObject>();
        private bool isLoadOver = true;
        public UIButton btn_revise;
        public UIPanel panel_Resive;
        public UIButton btn_XYOK;
        public UIInput noticeInput;
        public UIButton btn_XYclose;
        /// <summary>
        /// The btn_adjust object last clicked. The Msg_ClubAdjustMem reply reads its lab_position
        /// child to relabel that row, so it must be set before the adjust request goes out.
        /// </summary>
        private static GameObject go_btn;
        public UIPanel panel_AddFriend;
        public UIInput yanzhenginput;
        public UILabel lab_friendname;
        public UIButton btn_add;
        public UIButton btn_AddClose;
        public UISprite spr_top;
        /// <summary>
        /// User id of the member whose btn_apply was clicked. btn_add sends the friend request to
        /// this id.
        /// </summary>
        private int addID;
        /// <summary>
        /// Row currently highlighted in the browse list. InitMemberList sets it to the first row of
        /// each page, and a MemberItem_ click moves the spr_select highlight from it to the clicked
        /// row.
        /// </summary>
        private GameObject go_Member;
        /// <summary>
        /// Member last picked with btn_adjust. OnClickBtnOK1 picks the position value to send from
        /// its position, and the adjust reply flips that position in place.
        /// </summary>
        static HomeBoy member = new HomeBoy();

        /// <summary>
        /// Caches the panel instance, hides the row parking container and fills fixed sprites and
        /// texts. Every lookup goes by child path, so a renamed child in the prefab makes FindChild
        /// return null and the following GetComponent throws a NullReferenceException.
        /// </summary>
        public override void Awake()
        {
            self = this;
            base.Awake();
            temp_MemberList = base.transform.Find("temp_MenberList");
            // Hidden at once so rows parked under it by RefreshMemList or BackupHomeBoy never
            // show.
            temp_MemberList.gameObject.SetActive(false);
            temp_page = base.transform.Find("temp_page");
            // Puts the placeholder text into the notice input's label. The same assignment is
            // repeated further down.
            noticeInput.transform.FindChild("Label").GetComponent<UILabel>().text = TextLib.GetText(enumText.alert_454);
            //初始化图片
            GameTools.SetPicUISprite(spr_top, "by_jlb_title_xx");
            // Header sprites of the browse panel. The manage panel gets the same set plus
            // spr_Position below.
            GameTools.SetPicUISprite(panel_Member.transform.FindChild("Sprite/spr_Handle").GetComponent<UISprite>(), "by_jlb_xm_cz");
            GameTools.SetPicUISprite(panel_Member.transform.FindChild("Sprite/spr_Login").GetComponent<UISprite>(), "by_jlb_xm_zjdl");
            GameTools.SetPicUISprite(panel_Member.transform.FindChild("Sprite/spr_NC").GetComponent<UISprite>(), "by_jlb_xm_nc");
            GameTools.SetPicUISprite(panel_Member.transform.FindChild("Sprite/spr_Week").GetComponent<UISprite>(), "by_jlb_xm_bzgx");
            GameTools.SetPicUISprite(panel_Member.transform.FindChild("Sprite/spr_XB").GetComponent<UISprite>(), "by_jlb_xm_xb");
            GameTools.SetPicUISprite(btn_manage.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_btn_gl");
            GameTools.SetPicUISprite(btn_exit.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_btn_tc");
            noticeInput.transform.FindChild("Label").GetComponent<UILabel>().text = TextLib.GetText(enumText.alert_454);
            GameTools.SetPicUISprite(btn_XYOK.transform.FindChild("spr_front").GetComponent<UISprite>(), "zs_ui_queding");
            GameTools.SetPicUISprite(btn_remove.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_btn_tcjlb");
            GameTools.SetPicUISprite(btn_back.transform.FindChild("spr_front").GetComponent<UISprite>(), "zs_ui_queding");
            GameTools.SetPicUISprite(panel_Manage.transform.FindChild("Sprite/spr_Handle").GetComponent<UISprite>(), "by_jlb_xm_cz");
            GameTools.SetPicUISprite(panel_Manage.transform.FindChild("Sprite/spr_Login").GetComponent<UISprite>(), "by_jlb_xm_zjdl");
            GameTools.SetPicUISprite(panel_Manage.transform.FindChild("Sprite/spr_NC").GetComponent<UISprite>(), "by_jlb_xm_nc");
            GameTools.SetPicUISprite(panel_Manage.transform.FindChild("Sprite/spr_Week").GetComponent<UISprite>(), "by_jlb_xm_bzgx");
            GameTools.SetPicUISprite(panel_Manage.transform.FindChild("Sprite/spr_Position").GetComponent<UISprite>(), "by_jlb_xm_zn");
            GameTools.SetPicUISprite(panel_Manage.transform.FindChild("Sprite/spr_XB").GetComponent<UISprite>(), "by_jlb_xm_xb");
            spr_ClubBg.transform.FindChild("lab_Title").GetComponent<UILabel>().text = TextLib.GetText(enumText.alert_493);
            GameTools.SetPicUISprite(spr_ClubBg.transform.FindChild("head_sprBg/spr_vip").GetComponent<UISprite>(), "by_lobby_gz");
        }


        // Use this for initialization
        public override void Start()
        {
            base.Start();
        }
        /// <summary>
        /// Zero-based index of the page shown. Page n covers homeboys indexes n*10 to n*10+9.
        /// ShowUI and the remove reply reset it to 0, and the pager buttons wrap it around.
        /// </summary>
        static int loadTime = 0;

        /// <summary>
        /// Dispatches on the clicked object. Fixed buttons are matched by reference. Row controls
        /// (btn_apply, btn_adjust, tog_choose and MemberItem_ rows) are matched by name, because
        /// every row is a clone with the same child names. Each branch handles only its own click.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            CPrint.printString(TAG + "OnClick() go=" + go.name + ",isSending=" + isSending);
            if (isSending) return;//发送协议期间屏蔽点击
            if (go == btn_close.gameObject)
            {
                PlayUIOpenVClose(1, "Close");
            }
            else if (go == btn_exit.gameObject)
            {
                // Leaving the club depends on the viewer's UI_Faction.position. At 2, a sole
                // member is asked to confirm and then exits through OnClickBtnOK4. With others
                // present, the exit confirm appears only if some member is vice, and otherwise
                // only a notice shows. Any other position gets a plain confirm that exits through
                // OnClickBtnOK4.
                if (UI_Faction.position == 2)
                {
                    if (BY_GlobalData.club_Self.homeboys.Count == 1)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_393), TextLib.GetText(enumText.alert_001), OnClickBtnOK4, false);
                    }
                    else
                    {
                        if (CheckPosition())
                        {
                            BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_359), TextLib.GetText(enumText.alert_001), OnClickBtnOK2, false);
                        }
                        else
                        {
                            // Alert with no callback, so it only shows text and changes nothing.
                            BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_360), null, null, false, null, 10, null, 0);
                        }
                    }
                }
                else
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_387), TextLib.GetText(enumText.alert_001), OnClickBtnOK4, false);
                }
            }
            else if (go == btn_manage.gameObject)
            {
                // Switches to the manage list. isAdjust must be set before InitMemberList, which
                // reads it to pick the table, the clone template and the row layout.
                isAdjust = true;
                InitMemberList();
                panel_Manage.gameObject.SetActive(true);
                panel_Member.gameObject.SetActive(false);
                // Moves the pager to its manage-mode position. The back button below restores it.
                temp_page.localPosition = new Vector3(105, -13, 0);
            }
            else if (go == btn_back.gameObject)
            {
                // Back to the browse list, rebuilt for the same page, since loadTime is not reset.
                isAdjust = false;
                InitMemberList();
                panel_Member.gameObject.SetActive(true);
                panel_Manage.gameObject.SetActive(false);
                temp_page.localPosition = Vector3.zero;
            }
            else if (go.name == "btn_apply")
            {
                // The button's parent is the row, and InitMemberList put a Link holding the row's
                // HomeBoy on it. A missing Link or LinkObject makes the click do nothing.
                Link itemLink = go.transform.parent.GetComponent<Link>();
                if (itemLink == null) return;
                System.Object linkedObject = itemLink.LinkObject;
                if (linkedObject == null) return;
                HomeBoy member = (HomeBoy)linkedObject;
                panel_AddFriend.gameObject.SetActive(true);
                string name=member.nickName;
                // Shortens long nicknames for the dialog. For example, "abcdefghij" (10 chars)
                // keeps its first 7 and becomes "abcdefg...".
                if (name.Length > 7)
                {
                    name = name.Remove(7) + "...";
                }
                // The name is wrapped in NGUI color tags and passed as the format argument of the
                // dialog text.
                lab_friendname.text = TextLib.GetText(enumText.alert_394, "[882600]" + name + "[ffffff]");
                addID = member.userID;
            }
            else if (go == btn_add.gameObject)
            {
                // Text containing '#' or '|' is rejected before anything else, with an alert and
                // no request.
                if (yanzhenginput.value.Contains("#") || yanzhenginput.value.Contains("|"))
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_322), null, null, false, null, 10, null, 0);
                    return;
                }
                string msg_yanzheng = yanzhenginput.value;
                CPrint.printString("msg_yanzheng = " + msg_yanzheng);
                // MaskWork returns the text with filtered words masked. If it differs from the
                // input, the masked text replaces the input and the request is not sent, so a
                // request goes out only when masking changes nothing.
                msg_yanzheng = BY_GlobalData.MaskWork(msg_yanzheng);
                if (msg_yanzheng != yanzhenginput.value)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_323), null, null, false, null, 10, null, 0);
                    yanzhenginput.value = msg_yanzheng;
                    return;
                }
                
                CPrint.printString("验证信息：" + yanzhenginput.value + ",msg_yanzheng=" + msg_yanzheng);
                // int.Parse throws a FormatException if BY_GlobalData.g_pid is not a whole number,
                // and the request is then not sent.
                UI_Friend.SendMsg_ApplyAddFriend(addID, msg_yanzheng, 0, int.Parse(BY_GlobalData.g_pid));
                // The input is cleared and the dialog closed right after sending, without waiting
                // for a reply.
                yanzhenginput.value = string.Empty;
                panel_AddFriend.gameObject.SetActive(false);
            }
            else if (go == btn_AddClose.gameObject)
            {
                yanzhenginput.value = string.Empty;
                panel_AddFriend.gameObject.SetActive(false);
            }
            else if (go.name == "btn_adjust")
            {
                Link itemLink = go.transform.parent.GetComponent<Link>();
                if (itemLink == null) return;
                System.Object linkedObject = itemLink.LinkObject;
                if (linkedObject == null) return;
                // Saved for the Msg_ClubAdjustMem reply, which relabels this button's
                // lab_position.
                go_btn = go;

                HomeBoy homeBoy = (HomeBoy)linkedObject;
                // Stored in the static field so OnClickBtnOK1 and the adjust reply act on this
                // member. It is assigned before the guards that follow.
                member = homeBoy;
                // No adjustment for the viewer's own row, for admin rows, or when the viewer is
                // vice.
                if (homeBoy.userID == BY_GlobalData.m_iUserId) return;
                if (homeBoy.position == HomeBoy.HomeBoyPosition.Type_Admin) return;
                if (UI_Faction.position == (int)HomeBoy.HomeBoyPosition.Type_vice) return;
                // A vice member gets a demote confirm, and OnClickBtnOK1 then sends position 0.
                if (homeBoy.position == HomeBoy.HomeBoyPosition.Type_vice)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_361), TextLib.GetText(enumText.alert_001), OnClickBtnOK1, false);
                }
                else if (homeBoy.position == HomeBoy.HomeBoyPosition.Type_Common)
                {
                    // A common member can be promoted only while no member is vice (CheckPosition
                    // false). OnClickBtnOK1 then sends position 1. With a vice already present,
                    // only a notice shows, so this path never creates a second vice.
                    if (!CheckPosition())
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_379), TextLib.GetText(enumText.alert_001), OnClickBtnOK1, false);
                    }
                    else
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_380), null, null, false, null, 10, null, 0);
                    }
                }
            }
            else if (go.name == "tog_choose")
            {
                Link itemLink = go.transform.parent.GetComponent<Link>();
                if (itemLink == null) return;
                System.Object linkedObject = itemLink.LinkObject;
                if (linkedObject == null) return;
                HomeBoy member = (HomeBoy)linkedObject;

                // NGUI has already flipped the toggle when the click arrives, so value is the new
                // state.
                if (go.transform.GetComponent<UIToggle>().value == true)
                {
                    // Caps the selection at five. With five ids already held, Count is 5 > 4, so
                    // the toggle is switched back off and nothing is added.
                    if (removeIDArr.Count > 4)
                    {
                        InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText(enumText.alert_362));
                        go.transform.GetComponent<UIToggle>().value = false;
                        return;
                    }
                    removeIDArr.Add(member.userID);
                }
                else
                {
                    // List.Remove drops the first matching id and does nothing if the id is
                    // absent.
                    removeIDArr.Remove(member.userID);
                }
            }
            else if (go == btn_remove.gameObject)
            {
                // Joins the selected ids with commas into idStr, which OnClickBtnOK3 sends. For
                // example, ids 3, 8 and 12 give "3,8,12".
                idStr = string.Empty;
                CPrint.printString("removeIDArr.Count = " + removeIDArr.Count);
                for (int i = 0; i < removeIDArr.Count; i++)
                {
                    if (i < removeIDArr.Count - 1)
                    {
                        idStr = idStr + removeIDArr[i] + ",";
                    }
                    else
                    {
                        idStr = idStr + removeIDArr[i];
                    }
                }
                // With nothing selected, only a notice shows and no request is built.
                if (removeIDArr.Count > 0)
                {
                    CPrint.printString("idStr = " + idStr);
                    BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_385), TextLib.GetText(enumText.alert_001), OnClickBtnOK3, false);
                }
                else
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_568), null, null, false, null, 10, null, 0);
                }
            }
            else if (go == btn_lef.gameObject)
            {
                // Previous page, wrapping from the first page to the last. With 23 members there
                // are Math.Ceiling(2.3) = 3 pages, so loadTime goes from 0 to -1 and wraps to 2.
                CPrint.printString("loadTime = " + loadTime);
                loadTime--;
                if (loadTime < 0)
                {
                    loadTime = (int)Math.Ceiling(BY_GlobalData.club_Self.homeboys.Count / 10.0f) - 1;
                }
                // With a single page (1 to 10 members) nothing is requested. The wrap above has
                // already brought loadTime back to 0.
                if ((int)Math.Ceiling(BY_GlobalData.club_Self.homeboys.Count / 10.0f) == 1)
                {
                    CPrint.printString("只有一页");
                    return;
                }
                #region
                lab_CurPage.text = (loadTime + 1).ToString();
                // Last index, exclusive, of the page. On page index 2 with 23 members, max =
                // Min(30, 23) = 23, so the loop covers indexes 20 to 22 and idStr is
                // "id20,id21,id22".
                int max = Mathf.Min((1 + loadTime) * 10, BY_GlobalData.club_Self.memberCount);
                string idStr = string.Empty;
                for (int i = loadTime * 10; i < max; i++)
                {
                    if (i < max - 1)
                    {
                        idStr = idStr + BY_GlobalData.club_Self.homeboys[i].userID + ",";
                    }
                    else
                    {
                        idStr = idStr + BY_GlobalData.club_Self.homeboys[i].userID;
                    }
                }
                // Only asks for extended info for the page's ids. The Msg_GetMemberExtendList
                // reply merges it into homeboys and rebuilds the rows through InitMemberList.
                SendMsg_GetMemberExtendList(idStr);
                #endregion
            }
            else if (go == btn_right.gameObject)
            {
                // Next page, wrapping from the last page back to 0. With 23 members, loadTime 2
                // becomes 3, which equals the 3 pages, so it resets to 0.
                loadTime++;
                if (loadTime >= (int)Math.Ceiling(BY_GlobalData.club_Self.homeboys.Count / 10.0f))
                {
                    loadTime = 0;
                }
                if ((int)Math.Ceiling(BY_GlobalData.club_Self.homeboys.Count / 10.0f) == 1)
                {
                    CPrint.printString("只有一页");
                    return;
                }
                #region
                lab_CurPage.text = (loadTime + 1).ToString();
                int max = Mathf.Min((1 + loadTime) * 10, BY_GlobalData.club_Self.memberCount);
                string idStr = string.Empty;
                for (int i = loadTime * 10; i < max; i++)
                {
                    if (i < max - 1)
                    {
                        idStr = idStr + BY_GlobalData.club_Self.homeboys[i].userID + ",";
                    }
                    else
                    {
                        idStr = idStr + BY_GlobalData.club_Self.homeboys[i].userID;
                    }
                }
                SendMsg_GetMemberExtendList(idStr);
                #endregion
            }
            else if (go.name.Contains("MemberItem_"))
            {
                // Here the Link sits on the clicked row itself, not on a parent.
                Link itemLink = go.transform.GetComponent<Link>();
                if (itemLink == null) return;
                System.Object linkedObject = itemLink.LinkObject;
                if (linkedObject == null) return;

                // Clicking the row already selected does nothing. go_Member must already hold a
                // row (InitMemberList sets it), or the next line throws.
                if (go == go_Member) return;
                go_Member.transform.FindChild("spr_select").gameObject.SetActive(false);
                go.transform.FindChild("spr_select").gameObject.SetActive(true);
                go_Member = go;
                HomeBoy member = (HomeBoy)linkedObject;
                // Shows the clicked member in the detail area on the side.
                RefreshMemberInfo(member);
            }
            else if (go == btn_revise.gameObject)
            {
                panel_Resive.gameObject.SetActive(true);
                // The input opens empty each time, whatever the current notice is.
                noticeInput.value = string.Empty;
            }
            else if (go == btn_XYclose.gameObject)
            {
                panel_Resive.gameObject.SetActive(false);
            }
            else if (go == btn_XYOK.gameObject)
            {
                // Same masking rule as the friend request. If MaskWork changes the text, nothing
                // is sent and the input is left as typed.
                string str_Aft = BY_GlobalData.MaskWork(noticeInput.value);
                CPrint.printString("str_Aft = " + str_Aft);
                if (str_Aft != noticeInput.value)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText(enumText.alert_323), null, null, false, null, 10, null, 0);
                    return;
                }
                // The input is not cleared here, because the Msg_ClubChange reply copies
                // noticeInput.value into club_Self.inNote and only then clears it.
                SendMsg_Change(UI_Faction.clubID, str_Aft);
            }
        }
        /// <summary>
        /// Captured in ShowUI from the clone template's head texture. It is put on every head
        /// texture before a download starts, so a reused texture never keeps another member's
        /// picture.
        /// </summary>
        Texture default_Texture;
        bool isfromUI = false;
        /// <summary>
        /// Confirm callback for btn_adjust. It sends 1 for a common member and 0 for a vice member,
        /// and any other position sends nothing.
        /// </summary>
        public void OnClickBtnOK1()
        {
            if (member.position == HomeBoy.HomeBoyPosition.Type_Common)
            {
                SendMsg_AdjustMem(member.userID, 1);
            }
            else if (member.position == HomeBoy.HomeBoyPosition.Type_vice)
            {
                SendMsg_AdjustMem(member.userID, 0);
            }
        }

        /// <summary>
        /// Exit confirm callback. It checks again for a vice member: if one exists it sends the
        /// exit request, and otherwise it rebuilds the list in manage mode.
        /// </summary>
        public void OnClickBtnOK2()
        {
            if (CheckPosition())
            {
                SendMsg_Exit();
            }
            else
            {
                isAdjust = true;
                InitMemberList();
            }
        }

        /// <summary>
        /// Sends the comma-joined ids built by the btn_remove click. The reply removes the ids
        /// still in removeIDArr.
        /// </summary>
        public void OnClickBtnOK3()
        {
            SendMsg_RemoveMember(idStr);
        }
        public void OnClickBtnOK4()
        {
            SendMsg_Exit();
        }
        /// <summary>
        /// True as soon as any member of club_Self is vice. An empty roster gives false.
        /// </summary>
        public  bool CheckPosition()
        {
            for (int i = 0; i < BY_GlobalData.club_Self.homeboys.Count; i++)
            {
                if (BY_GlobalData.club_Self.homeboys[i].position == HomeBoy.HomeBoyPosition.Type_vice)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Counts the members whose position is admin or vice. With one admin, one vice and eight
        /// common members it returns 2.
        /// </summary>
        int AdminCount()
        {
            int count = 0;
            for (int i = 0; i < BY_GlobalData.club_Self.homeboys.Count; i++)
            {
                HomeBoy m = BY_GlobalData.club_Self.homeboys[i];
                if(m.position==HomeBoy.HomeBoyPosition.Type_Admin||
                m.position==HomeBoy.HomeBoyPosition.Type_vice
                )
                {
                    count+=1;
                }
            }
            return count;
        }

        /// <summary>
        /// 刷新顶部info
        /// </summary>
        void RefreshClubInfo()
        {
            lab_CurPage.text = (loadTime + 1).ToString();
            lab_TotlePage.text = ("/" + Math.Ceiling(BY_GlobalData.club_Self.memberCount / 10.0f).ToString());
            if (string.IsNullOrEmpty(BY_GlobalData.club_Self.inNote))
            {
                lab_Notice.text = TextLib.GetText(enumText.alert_358);
            }
            else
            {
                lab_Notice.text = BY_GlobalData.club_Self.inNote;
            }
            lab_MemberCount.text = TextLib.GetText(enumText.alert_492) + BY_GlobalData.club_Self.memberCount + "/" + FactionData.GetFactionDataByLv(BY_GlobalData.club_Self.lv).memberCount;
        }

        /// <summary>
        /// 刷新member信息
        /// </summary>
        void RefreshMemberInfo(HomeBoy member)
        {
            lab_MemberName.text = member.nickName;
            // VIP level 0 hides the whole badge holder (the label's parent). The text is still set
            // in both branches.
            if (member.lv_vip == 0)
            {
                lab_Membervip.transform.parent.gameObject.SetActive(false);
                lab_Membervip.text = member.lv_vip.ToString();
            }
            else
            {
                lab_Membervip.transform.parent.gameObject.SetActive(true);
                lab_Membervip.text = member.lv_vip.ToString();
            }
            // Placeholder first, so the previous member's picture does not stay while the new one
            // downloads.
            head_Membertex.mainTexture = default_Texture;
            //图像加载
            FriendManage.DownloadFriendHead(member.headIconUrl, null, head_Membertex, null,true);
            // Sex 1 shows the female icon, and any other value shows the male icon.
            if (member.sex == 1)
            {
                PicLib.SetUISpriteByNum(spr_Membersex, "by_lobby_rank_female");
            }
            else
            {
                PicLib.SetUISpriteByNum(spr_Membersex, "by_lobby_rank_male");
            }
            lab_Week.text = TextLib.GetText(enumText.alert_401) + "：" + member.weekContribution.ToString();
            lab_Day.text = TextLib.GetText(enumText.alert_404, member.todayContribution);
        }

        /// <summary>
        /// 刷新List
        /// </summary>
        void RefreshList()
        {
            for (int i = 0; i < table_Member.transform.childCount; i++)
            {
                GameObject go = table_Member.transform.GetChild(i).gameObject;
                Transform trans = go.transform;
                GameObject btn_adjust = trans.FindChild("btn_adjust").gameObject;
                GameObject btn_apply = trans.FindChild("btn_apply").gameObject;
                GameObject tog_choose = trans.FindChild("tog_choose").gameObject;
                UISprite spr = btn_adjust.transform.FindChild("spr_front").GetComponent<UISprite>();
                Link itemLink = go.GetComponent<Link>();
                System.Object linkedObject = itemLink.LinkObject;
                HomeBoy member = (HomeBoy)linkedObject;
                // Manage mode: the apply button is hidden, admin rows get neither adjust nor
                // toggle, vice and common rows get different adjust sprites, and the viewer's own
                // row hides both controls.
                if (isAdjust)
                {
                    btn_apply.gameObject.SetActive(false);
                    if (member.position == HomeBoy.HomeBoyPosition.Type_Admin)
                    {
                        btn_adjust.SetActive(false);
                        tog_choose.SetActive(false);
                    }
                    else
                    {
                        if (member.position == HomeBoy.HomeBoyPosition.Type_vice)
                        {
                            PicLib.SetUISpriteByNum(spr, "by_jlb_f");
                        }
                        else
                        {
                            PicLib.SetUISpriteByNum(spr, "by_jlb_p");
                        }
                        if (member.userID == BY_GlobalData.m_iUserId)
                        {
                            btn_adjust.gameObject.SetActive(false);
                            tog_choose.gameObject.SetActive(false);
                        }
                        else
                        {
                            btn_adjust.gameObject.SetActive(true);
                            tog_choose.gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    // Browse mode: the apply button shows only for members who are neither the
                    // viewer nor already in friendIDList. Adjust and toggle are always hidden.
                    if (member.userID == BY_GlobalData.m_iUserId)
                    {
                        btn_apply.gameObject.SetActive(false);
                    }
                    else if (isBYFriend(member.userID))
                    {
                        btn_apply.gameObject.SetActive(false);
                    }
                    else
                    {
                        btn_apply.gameObject.SetActive(true);
                    }
                    btn_adjust.SetActive(false);
                    tog_choose.SetActive(false);
                }
            }
        }
        /// <summary>
        /// Redraws the whole roster by reusing rows. It trims or clones rows until the table has
        /// one per member, then refills each row from homeboys by the same index, starting at 0
        /// with no paging.
        /// </summary>
        void RefreshMemList()
        {
            UITable table;
            GameObject clone;
            UIScrollView scrollR;
            float start_x = x_start;
            float start_y = y_start;
            float space_y = y_space;
            if (isAdjust)
            {
                table = table_Manage;
                clone = Manage_Clone.gameObject;
                scrollR = scrollR_Manage;
                start_x = 437;
                start_y = -43;
            }
            else
            {
                table = table_Member;
                clone = Member_Clone.gameObject;
                scrollR = scrollR_Member;
            }
            CPrint.printString("table.transform.childCount = " + table_Member.transform.childCount + ",club.homeboys.Count = " + BY_GlobalData.club_Self.homeboys.Count);
            // Surplus rows are moved out instead of destroyed. Rows named lab_clone go back under
            // the panel, MemberItem_ rows go to the hidden container, and other rows stay where
            // they are.
            if (table.transform.childCount > BY_GlobalData.club_Self.homeboys.Count)
            {
                int removeCount = table.transform.childCount - BY_GlobalData.club_Self.homeboys.Count;
                for (int i = 0; i < removeCount; i++)
                {
                    Transform child = table.transform.GetChild(table.transform.childCount - 1 - i);

                    if (child.gameObject.name.Contains("lab_clone"))
                    {
                        child.parent = self.transform;
                    }
                    else if (child.gameObject.name.Contains("MemberItem_"))
                    {
                        child.parent = temp_MemberList.transform;
                    }
                }
            }
            else
            {
                // Too few rows: clones of the mode's template are added until the count matches
                // the roster.
                for (int i = 0; i < (BY_GlobalData.club_Self.homeboys.Count - table.transform.childCount); i++)
                {
                    GameObject obj = GameObject.Instantiate(clone);
                    obj.transform.parent = table.transform;
                    obj.transform.localScale = Vector3.one;
                }
            }

            // With four rows or fewer, the scroll view springs back to (10, 0) so a short list
            // sits at the top.
            if (table.transform.childCount <= 4)
            {
                SpringPanel.Begin(scrollR.gameObject, new Vector3(10, 0), 100);
            }
            for (int i = 0; i < table.transform.childCount; i++)
            {
                GameObject go = table.transform.GetChild(i).gameObject;
                Transform trans = go.transform;
                // Row i sits one step lower per index. In browse mode, row 2 is at y = -55 - 2*82
                // = -219.
                trans.localPosition = new Vector3(start_x, start_y - i * space_y, 0);
                // Row i shows homeboys[i], so row order follows the current sort of the shared
                // list.
                HomeBoy member = BY_GlobalData.club_Self.homeboys[i];
                if (!isAdjust)
                {
                    AddClick(go);
                    UIButton btn_apply = trans.FindChild("btn_apply").GetComponent<UIButton>();
                    UISprite spr_seletc = trans.FindChild("spr_select").GetComponent<UISprite>();
                    // The first row starts selected and becomes go_Member.
                    if (i == 0)
                    {
                        go_Member = go;
                        spr_seletc.gameObject.SetActive(true);
                    }
                    else
                    {
                        spr_seletc.gameObject.SetActive(false);
                    }
                    AddClick(btn_apply.gameObject);
                    if (member.userID == BY_GlobalData.m_iUserId)
                    {
                        btn_apply.gameObject.SetActive(false);
                    }
                    else if (isBYFriend(member.userID))
                    {

                        btn_apply.gameObject.SetActive(false);
                    }
                    else
                    {
                        btn_apply.gameObject.SetActive(true);
                    }
                }
                else
                {
                    UIButton btn_adjust = trans.FindChild("btn_adjust").GetComponent<UIButton>();
                    UIToggle tog_choose = trans.FindChild("tog_choose").GetComponent<UIToggle>();
                    UILabel lab_position = trans.FindChild("btn_adjust/lab_position").GetComponent<UILabel>();

                    AddClick(btn_adjust.gameObject);
                    AddClick(tog_choose.gameObject);

                    if (member.position == HomeBoy.HomeBoyPosition.Type_Admin)
                    {
                        lab_position.text = TextLib.GetText(enumText.alert_398);
                        tog_choose.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (member.position == HomeBoy.HomeBoyPosition.Type_vice)
                        {
                            lab_position.text = TextLib.GetText(enumText.alert_399);
                        }
                        else
                        {
                            lab_position.text = TextLib.GetText(enumText.alert_400);
                        }
                        if (member.userID == BY_GlobalData.m_iUserId)
                        {
                            btn_adjust.gameObject.SetActive(false);
                            tog_choose.gameObject.SetActive(false);
                        }
                        else
                        {
                            btn_adjust.gameObject.SetActive(true);
                            tog_choose.gameObject.SetActive(true);
                        }
                    }
                    // A vice viewer never gets adjust buttons, whatever the row.
                    if (UI_Faction.position == (int)HomeBoy.HomeBoyPosition.Type_vice)
                    {
                        btn_adjust.gameObject.SetActive(false);
                    }
                }
                // 投献值
                UILabel lab_gongxian = trans.FindChild("lab_gongxian").GetComponent<UILabel>();
                UILabel lab_name = trans.FindChild("lab_name").GetComponent<UILabel>();
                UILabel lab_time = trans.FindChild("lab_time").GetComponent<UILabel>();
                UITexture tex = trans.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
                UISprite spr_postion = trans.FindChild("head_sprBg/spr_Position").GetComponent<UISprite>();
                UISprite spr_gzfont = trans.FindChild("head_sprBg/spr_gzfont").GetComponent<UISprite>();
                UILabel lab_gzvip = trans.FindChild("head_sprBg/spr_gzfont/lab_gzvip").GetComponent<UILabel>();
                UISprite spr_sex = trans.FindChild("spr_sex").GetComponent<UISprite>();
                spr_postion.gameObject.SetActive(false);
                lab_name.text = member.nickName;
                GameTools.SetLabText_LimitW(lab_name, 120, 80);
                if (member.sex == 1)
                {
                    PicLib.SetUISpriteByNum(spr_sex, "by_lobby_rank_female");
                }
                else
                {
                    PicLib.SetUISpriteByNum(spr_sex, "by_lobby_rank_male");
                }
                if (member.position == HomeBoy.HomeBoyPosition.Type_Admin)
                {
                    spr_postion.gameObject.SetActive(true);
                    PicLib.SetUISpriteByNum(spr_postion, "by_jlb_grxx_hz");
                }
                else if (member.position == HomeBoy.HomeBoyPosition.Type_vice)
                {
                    spr_postion.gameObject.SetActive(true);
                    PicLib.SetUISpriteByNum(spr_postion, "by_jlb_grxx_gly");
                }
                
                if (member.lv_vip > 0)
                {
                    spr_gzfont.gameObject.SetActive(true);
                    lab_gzvip.text = member.lv_vip.ToString();
                }
                else
                {
                    spr_gzfont.gameObject.SetActive(false);
                }
                // The contribution column shows gongixian, which the roster reply fills from the
                // same value as weekContribution.
                lab_gongxian.text = member.gongixian.ToString();

                // A login time later than the server clock is shown as a fixed 1000 instead of a
                // negative span; a negative one means the member is online now, as in InitMemberList.
                if (member.loginTime < 0)
                {
                    lab_time.text = "在线";
                }
                else if (BY_GlobalData.GetServerTime() < Sdk.Tools.JavaTimeToUnityTime(member.loginTime))
                {
                    lab_time.text = Sdk.Tools.getTimeStr2(1000);
                }
                else
                {
                    lab_time.text = Sdk.Tools.getTimeStr2(BY_GlobalData.GetServerTime() - Sdk.Tools.JavaTimeToUnityTime(member.loginTime));
                }

                tex.mainTexture = default_Texture;
                //图像加载
                FriendManage.DownloadFriendHead(member.headIconUrl, null, tex, null,true);

                // The Link lets OnClick recover this row's HomeBoy later. It is reused if present,
                // so a recycled row points at its new member.
                Link itemLink = go.GetComponent<Link>();
                if (itemLink == null)
                {
                    Link link = go.AddComponent<Link>();
                    link.LinkObject = member;
                }
                else
                {
                    itemLink.LinkObject = member;
                }

                // The first row's member also fills the detail area.
                if (i == 0)
                {
                    RefreshMemberInfo(member);
                }
            }
            // Asks NGUI to reposition table_Member on its next update.
            table_Member.repositionNow = true;
            GameTools.SetUIScrollViewScroll(scrollR, table_Member.transform);
        }

        /// <summary>
        /// Main row builder. It destroys the current rows of the active table and creates one row
        /// for each member of page loadTime, at most ten. A null or empty roster returns at once
        /// and leaves the table untouched. Each row gets click handlers, role- and friend-based
        /// controls, labels, a head download and a Link to its HomeBoy.
        /// </summary>
        public void InitMemberList()
        {
            if (BY_GlobalData.club_Self.homeboys == null || BY_GlobalData.club_Self.homeboys.Count == 0) return;
            CPrint.printString("loadTime = " + loadTime);
            UITable table;
            GameObject clone;
            UIScrollView scrollR;
            float start_x = x_start;
            float start_y = y_start;
            float space_y = y_space;
            if (isAdjust)
            {
                table = table_Manage;
                clone = Manage_Clone.gameObject;
                scrollR = scrollR_Manage;
                start_x = 437;
                start_y = -43;
            }
            else
            {
                table = table_Member;
                clone = Member_Clone.gameObject;
                scrollR = scrollR_Member;
            }
            #region
            // Rows are rebuilt from scratch on every call, so no earlier state on a row survives.
            // Toggle states are restored from removeIDArr below.
            Sdk.Tools.DestroyChild(table.transform);
            // Page bounds. On page index 1 with 14 members, i runs from 10 to 13 because max =
            // Min(14, 20) = 14.
            int max = Mathf.Min(BY_GlobalData.club_Self.homeboys.Count, (1 + loadTime) * 10);
            for (int i = loadTime * 10; i < max; i++)
            {
                // The offset is taken inside the page, so every page starts at the top. On page
                // index 1, i = 13 is offset 3, at y = -55 - 3*82 = -301 in browse mode and -43 -
                // 246 = -289 in manage mode.
                Vector3 v3 = Sdk.Tools.GetVector3(start_x, start_y - (i - loadTime * 10) * space_y, 0);
                GameObject go = Sdk.Tools.Instantiate(clone, table.transform, v3, Vector3.one);
                go.SetActive(true);
                Transform trans = go.transform;
                #region
                HomeBoy member = BY_GlobalData.club_Self.homeboys[i];
                if (!isAdjust)
                {
                    // Row names start with MemberItem_, which OnClick matches to treat a click as
                    // a row selection. The number is page and index joined as text and read as an
                    // int, for example page 1 and index 12 give "112" and then 112.
                    go.name = "MemberItem_" + Sdk.Tools.addPrefix(Sdk.Tools.str2int(loadTime + "" + i), "0", 4);
                    AddClick(go);
                    UIButton btn_apply = trans.FindChild("btn_apply").GetComponent<UIButton>();
                    AddClick(btn_apply.gameObject);
                    UISprite spr_seletc = trans.FindChild("spr_select").GetComponent<UISprite>();
                    UISprite spr_friend = trans.FindChild("spr_friend").GetComponent<UISprite>();
                    // The first row of the page starts highlighted, becomes go_Member, and fills
                    // the detail area further down.
                    if (i == loadTime * 10)
                    {
                        go_Member = go;
                        spr_seletc.gameObject.SetActive(true);
                    }
                    else
                    {
                        spr_seletc.gameObject.SetActive(false);
                    }
                    // Browse rows: the viewer's own row shows neither apply nor friend mark,
                    // existing friends show the friend mark, and everyone else gets the apply
                    // button.
                    if (member.userID == BY_GlobalData.m_iUserId)
                    {
                        btn_apply.gameObject.SetActive(false);
                        spr_friend.gameObject.SetActive(false);
                    }
                    else if (isBYFriend(member.userID))
                    {
                        btn_apply.gameObject.SetActive(false);
                        spr_friend.gameObject.SetActive(true);
                    }
                    else
                    {
                        btn_apply.gameObject.SetActive(true);
                        spr_friend.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Manage rows are named Manage_ and get no row-level click, so selecting a
                    // manage row does nothing.
                    go.name = "Manage_" + Sdk.Tools.addPrefix(Sdk.Tools.str2int(loadTime + "" + i), "0", 4);

                    UIButton btn_adjust = trans.FindChild("btn_adjust").GetComponent<UIButton>();
                    UIToggle tog_choose = trans.FindChild("tog_choose").GetComponent<UIToggle>();
                    UILabel lab_position = trans.FindChild("btn_adjust/lab_position").GetComponent<UILabel>();

                    AddClick(btn_adjust.gameObject);
                    AddClick(tog_choose.gameObject);

                    // The position label shows the member's role, and admin rows have their
                    // removal toggle hidden.
                    if (member.position == HomeBoy.HomeBoyPosition.Type_Admin)
                    {
                        lab_position.text = TextLib.GetText(enumText.alert_398);
                        tog_choose.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (member.position == HomeBoy.HomeBoyPosition.Type_vice)
                        {
                            lab_position.text = TextLib.GetText(enumText.alert_399);
                        }
                        else
                        {
                            lab_position.text = TextLib.GetText(enumText.alert_400);
                        }
                        if (member.userID == BY_GlobalData.m_iUserId)
                        {
                            tog_choose.gameObject.SetActive(false);
                        }
                        else
                        {
                            btn_adjust.gameObject.SetActive(true);
                            tog_choose.gameObject.SetActive(true);
                        }
                    }

                    // removeIDArr is static and outlives the rows, so toggles of members still
                    // selected are switched back on after each rebuild or page change.
                    for (int k = 0; k < removeIDArr.Count; k++)
                    {
                        if (member.userID == removeIDArr[k])
                        {
                            tog_choose.value = true;
                        }
                    }
                }
                // 投献值
                UILabel lab_gongxian = trans.FindChild("lab_gongxian").GetComponent<UILabel>();
                UILabel lab_name = trans.FindChild("lab_name").GetComponent<UILabel>();
                UILabel lab_time = trans.FindChild("lab_time").GetComponent<UILabel>();
                UITexture tex = trans.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
                UISprite spr_postion = trans.FindChild("head_sprBg/spr_Position").GetComponent<UISprite>();
                UISprite spr_gzfont = trans.FindChild("head_sprBg/spr_gzfont").GetComponent<UISprite>();
                UILabel lab_gzvip = trans.FindChild("head_sprBg/spr_gzfont/lab_gzvip").GetComponent<UILabel>();
                UISprite spr_sex = trans.FindChild("spr_sex").GetComponent<UISprite>();
                spr_postion.gameObject.SetActive(false);
                lab_name.text = member.nickName;
                GameTools.SetLabText_LimitW(lab_name, 120, 80);
                if (member.sex == 1)
                {
                    PicLib.SetUISpriteByNum(spr_sex, "by_lobby_rank_female");
                }
                else
                {
                    PicLib.SetUISpriteByNum(spr_sex, "by_lobby_rank_male");
                }
                if (member.position == HomeBoy.HomeBoyPosition.Type_Admin)
                {
                    spr_postion.gameObject.SetActive(true);
                    PicLib.SetUISpriteByNum(spr_postion, "by_jlb_grxx_hz");
                }
                else if (member.position == HomeBoy.HomeBoyPosition.Type_vice)
                {
                    spr_postion.gameObject.SetActive(true);
                    PicLib.SetUISpriteByNum(spr_postion, "by_jlb_grxx_gly");
                }

                lab_gongxian.text = member.gongixian.ToString();

                // Same three cases as the login column in RefreshMemList.
                if (member.loginTime < 0)
                {
                    lab_time.text = "在线";
                }
                else if (BY_GlobalData.GetServerTime() < Sdk.Tools.JavaTimeToUnityTime(member.loginTime))
                {
                    lab_time.text = Sdk.Tools.getTimeStr2(1000);
                }
                else
                {
                    lab_time.text = Sdk.Tools.getTimeStr2(BY_GlobalData.GetServerTime() - Sdk.Tools.JavaTimeToUnityTime(member.loginTime));
                }

                tex.mainTexture = default_Texture;
                //图像加载
                FriendManage.DownloadFriendHead(member.headIconUrl, null, tex, null,true);
                // The VIP badge on the head shows only for levels above 0.
                if (member.lv_vip > 0)
                {
                    spr_gzfont.gameObject.SetActive(true);
                    lab_gzvip.text = member.lv_vip.ToString();
                }
                else 
                {
                    spr_gzfont.gameObject.SetActive(false);
                }
                // Same Link handling as in RefreshMemList, and it is what the row click handlers
                // read back.
                Link itemLink = go.GetComponent<Link>();
                if (itemLink == null)
                {
                    Link link = go.AddComponent<Link>();
                    link.LinkObject = member;
                }
                else
                {
                    itemLink.LinkObject = member;
                }

                if (i == loadTime * 10)
                {
                    RefreshMemberInfo(member);
                }
                #endregion
            }
            // Springs the scroll view back to (10, 0) after every rebuild, so a new page starts at
            // the top.
            SpringPanel.Begin(scrollR.gameObject, new Vector3(10, 0), 100);
            GameTools.SetUIScrollViewScroll(scrollR, table.transform);
            #endregion
        }
        /// <summary>
        /// Moves the loading label back under the panel and hides it, then rebuilds the current
        /// page.
        /// </summary>
        public void RemoveLoad()
        {
            lab_load.transform.parent = self.transform;
            lab_load.gameObject.SetActive(false);
            InitMemberList();
            CPrint.printError("移除加载");
            isLoadOver = true;
        }
        /// <summary>
        /// Linear scan of BY_GlobalData.friendIDList. An empty list gives false.
        /// </summary>
        bool isBYFriend(int memberID)
        {
            for (int i = 0; i < BY_GlobalData.friendIDList.Count; i++)
            {
                if (memberID == BY_GlobalData.friendIDList[i])
                {
                    return true;
                }
            }
            return false;
        }

        public override void HideUI()
        {
            base.HideUI();
        }

        /// <summary>
        /// Cancels the pending GetFalse call and puts lab_load back under the panel before
        /// table_Member's rows are destroyed, so the label is not among them. It also drops any
        /// pending removal selection.
        /// </summary>
        public void Close()
        {
            base.CancelInvoke("GetFalse");
            lab_load.transform.parent = self.transform;
            Sdk.Tools.DestroyChild(table_Member.transform);
            removeIDArr.Clear();
            HideUI();
        }

        /// <summary>
        /// Collects all rows first and reparents them in a second pass. Reparenting inside the
        /// first loop would shrink childCount while indexing and skip rows.
        /// </summary>
        void BackupHomeBoy()
        {
            for (int i = 0; i < table_Member.transform.childCount; i++)
            {
                Transform trans = table_Member.transform.GetChild(i);
                list_HomeBoys.Add(trans.gameObject);
            }
            for (int i = 0; i < list_HomeBoys.Count; i++)
            {
                list_HomeBoys[i].transform.parent = temp_MemberList;
            }
        }

        /// <summary>
        /// Shows the lobby panels again after leaving the club. Index_ModeX is replaced by
        /// Index_CopyMap before BackToModeSelect. The ranking panel is shown only if it exists.
        /// </summary>
        public void ExitClubUI()
        {

            UI_Lb_Bottom.self.ShowUI(null);
            UI_ModeSelect.self.ShowUI(null);
            if (UI_ModeSelect.index_ModeSelected == UI_ModeSelect.ModeIndex.Index_ModeX)
            {
                UI_ModeSelect.index_ModeSelected = UI_ModeSelect.ModeIndex.Index_CopyMap;
            }
            UI_ModeSelect.BackToModeSelect();
            UI_LbBg.self.gameObject.SetActive(true);
            UI_Lb_Top.self.ShowUI(null);
            if (UI_RankingPanel.self != null)
            {
                UI_RankingPanel.self.gameObject.SetActive(true);
            }
        }


        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }


        /// <summary>
        /// Runs 10 seconds after ShowUI. If the roster is still empty it sends the request again,
        /// and it schedules GetFalse for 30 seconds later.
        /// </summary>
        void CheckMember()
        {
            if (self != null && self.gameObject.activeSelf)
            {
                if (BY_GlobalData.club_Self.homeboys.Count == 0)
                {
                    SendMsg_GetMemberList(UI_Faction.clubID, false);
                }
                Invoke("GetFalse", 30);
            }
        }

        /// <summary>
        /// If the roster is still empty when this runs, the loading label switches to a different
        /// text. It does not retry.
        /// </summary>
        public void GetFalse()
        {
            if (self != null && self.gameObject.activeSelf)
            {
                if (BY_GlobalData.club_Self.homeboys.Count == 0)
                {
                    lab_load.text = TextLib.GetText(enumText.alert_364);
                }
            }
        }

        /// <summary>
        /// Resets paging, mode and busy flags each time the panel opens, clears the shared roster
        /// and requests it again. The empty roster is what CheckMember and GetFalse test to see
        /// that no reply has come yet. Manage and notice-edit buttons show only for vice or admin
        /// viewers, and the member count label moves to make room for them.
        /// </summary>
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            isSending = false;
            isAdjust = false;
            loadTime = 0;
            isLoadOver = true;
            lab_load.text = TextLib.GetText(enumText.alert_455) + "...";
            lab_load.gameObject.SetActive(true);
            Invoke("CheckMember", 10);
            panel_Member.gameObject.SetActive(true);
            panel_Manage.gameObject.SetActive(false);
            panel_AddFriend.gameObject.SetActive(false);
            panel_Resive.gameObject.SetActive(false);
            Sdk.Tools.DestroyChild(table_Member.transform);

            if (UI_Faction.position == (int)HomeBoy.HomeBoyPosition.Type_vice
                || UI_Faction.position == (int)HomeBoy.HomeBoyPosition.Type_Admin)
            {
                btn_manage.gameObject.SetActive(true);
                lab_MemberCount.transform.localPosition = new Vector3(55, -195, 0);
                btn_revise.gameObject.SetActive(true);
            }
            else
            {
                btn_manage.gameObject.SetActive(false);
                lab_MemberCount.transform.localPosition = new Vector3(-420, -195, 0);
                btn_revise.gameObject.SetActive(false);
            }
            temp_page.localPosition = Vector3.zero;
            btn_exit.gameObject.SetActive(true);
            BY_GlobalData.club_Self.homeboys.Clear();
            CPrint.printString("UI_FactionMember count = " + FriendManage.friendArr_BYGameFriend.Count);
            SendMsg_GetMemberList(UI_Faction.clubID, false);
            // Read from the clone template so every row and the detail area can reset to the same
            // placeholder head.
            default_Texture = Member_Clone.transform.FindChild("head_sprBg/head_tex").GetComponent<UITexture>().mainTexture;
            PlayUIOpenVClose(0);
        }

        #region
        /// <summary>
        /// Request body for removing members: the common header plus the comma-joined id string.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_Remove
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            [MyAttribute(64)]
            public string MenberIdArr;
        }
        /// <summary>
        /// 移除选中的成员
        /// </summary>
        /// <param name="menberIdArr"></param>
        public void SendMsg_RemoveMember(string menberIdArr)
        {
            #region
            sendMsg_Remove msg = new sendMsg_Remove();
            msg.MenberIdArr = menberIdArr;
            BY_LbHttpMsgReq.HttpSendMsg((byte)ExitClubProtocol.Msg_RemoveClubMember, msg);
            #endregion
        }
        /// <summary>
        /// Request body carrying only a club id. The roster and basic-list requests share it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class sendMsg
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int clubID;
        }
        /// <summary>
        /// 成员列表
        /// </summary>
        public static void SendMsg_GetMemberList(int clubId, bool isfromClub)
        {
            #region
            sendMsg msg = new sendMsg();
            msg.clubID = clubId;
            BY_LbHttpMsgReq.HttpSendMsg((byte)ExitClubProtocol.Msg_GetMemberList, msg);
            #endregion
        }
        
        /// <summary>
        /// 获取成员基本信息列表
        /// </summary>
        /// <param name="clubId"></param>
        /// <param name="isfromClub"></param>
        public static void SendMsg_GetMemberBasicList(int clubId, bool isfromClub)
        {
            #region
            sendMsg msg = new sendMsg();
            msg.clubID = clubId;
            BY_LbHttpMsgReq.HttpSendMsg((byte)ExitClubProtocol.Msg_GetMemberBasicList, msg);
            #endregion
        }

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_Extend
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            [MyAttribute(128)]
            public string memberIDStr;
        }

        /// <summary>
        /// 获取扩展成员信息列表
        /// </summary>
        /// <param name="memberIDStr"></param>
        public static void SendMsg_GetMemberExtendList(string memberIDStr)
        {
            #region
            sendMsg_Extend msg = new sendMsg_Extend();
            msg.memberIDStr = memberIDStr;
            BY_LbHttpMsgReq.HttpSendMsg((byte)ExitClubProtocol.Msg_GetMemberExtendList, msg);
            #endregion
        }
        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_Adjust
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int memberID;
            public int position;
        }

        /// <summary>
        /// 调整成员职位
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="position"></param>
        public void SendMsg_AdjustMem(int memberId, int position)
        {
            CPrint.printString(TAG + "SendMsg_AdjustMem");
            #region
            sendMsg_Adjust msg = new sendMsg_Adjust();
            msg.memberID = memberId;
            msg.position = position;
            BY_LbHttpMsgReq.HttpSendMsg((byte)ExitClubProtocol.Msg_ClubAdjustMem, msg);
            #endregion
        }

        class sendMsg_Exit
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }
        /// <summary>
        /// 退出俱乐部
        /// </summary>
        public void SendMsg_Exit()
        {
            CPrint.printString(TAG + "SendMsg_Exit");
            sendMsg_Exit msg = new sendMsg_Exit();
            BY_LbHttpMsgReq.HttpSendMsg((byte)ExitClubProtocol.Msg_ExitClub, msg);
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MemberInfo
        {
            public int userID;
            [MyAttribute(64)]
            public string nickName;
            public int lv;
            public int sex;
            public int clubPosition;
            public int contribution;
            [MyAttribute(16)]
            public string loginTime;
            [MyAttribute(256)]
            public string headiconurl;
            public int vip;
            public int yesContribution;
            /// <summary>
            /// Writes every field to the log on one line.
            /// </summary>
            public void Print()
            {
                CPrint.printString(
                    "userID = " + userID +
                    ",nickName = " + nickName +
                    ",lv = " + lv +
                    ",sex =" + sex +
                    ",clubPosition = " + clubPosition +
                    ",loginTime = " + loginTime +
                     ",headiconurl = " + headiconurl +
                     ",vip =" + vip +
                    ",contribution = " + contribution +
                         ",yesContribution = " + yesContribution);
            }
        }
        [StructLayout(LayoutKind.Sequential)]
        public class MemberToday
        {
            public int todayContribution;
        }
        /// <summary>
        /// 成员基本信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MemberBasicInfo
        {
            public int userID;
            public int clubPosition;
            public int contribution;
            public int yesContribution;
            public int todayContribution;
        }
        /// <summary>
        /// 成员扩展信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MemberExtendInfo
        {
            public int userID;
            [MyAttribute(32)]
            public string nickName;
            public int sex;
            public int lv;
            [MyAttribute(256)]
            public string headiconurl;
            [MyAttribute(16)]
            public string loginTime;
            public int vip;
        }

        [StructLayout(LayoutKind.Sequential)]
        class Msg_result
        {
            public int iResult;
            public int mCount;
        }
        /// <summary>
        /// Static handler for every club reply, switched on byMsgType. List replies are parsed as a
        /// Msg_result header followed by fixed-size records read at objSize + k*recordSize. Other
        /// replies update shared club data through the static fields that OnClick set before the
        /// request.
        /// </summary>
        static public void HandleInfoRes(int byMsgType, byte[] pMsg)
        {
            if (byMsgType == (int)ExitClubProtocol.Msg_GetMemberList)
            {
                // A null or empty payload is ignored and the current roster stays as it is.
                if (pMsg == null || pMsg.Length <= 0)
                    return;
                int readIndex = 0;
                Msg_result Msg = XConvert.ToObject<Msg_result>(pMsg, ref readIndex);
                CPrint.printString("iResult=" + Msg.iResult);
                CPrint.printString("mCount=" + Msg.mCount);
                // The roster is cleared before iResult is checked, so a failed reply leaves it
                // empty.
                BY_GlobalData.club_Self.homeboys.Clear();
                if (Msg.iResult == 0)
                {
                    int objSize = XConvert.GetObjectSize<Msg_result>();
                    int infoSize = XConvert.GetObjectSize<MemberInfo>();
                    int todaySize = XConvert.GetObjectSize<MemberToday>();
                    int fatherLen = objSize;
                    // Records start right after the header, whatever ToObject advanced readIndex
                    // to.
                    readIndex = fatherLen;
                    for (int i = 0; i < Msg.mCount; i++)
                    {
                        MemberInfo info = XConvert.ToObject<MemberInfo>(pMsg, ref readIndex);
                        info.Print();
                        HomeBoy homeboy = new HomeBoy();
                        homeboy.userID = info.userID;
                        homeboy.nickName = info.nickName;
                        homeboy.lv = info.lv;
                        homeboy.sex = info.sex;
                        homeboy.position = (HomeBoy.HomeBoyPosition)info.clubPosition;
                        homeboy.gongixian = info.contribution;
                        // The same contribution value fills both gongixian and weekContribution.
                        homeboy.weekContribution = info.contribution;
                        homeboy.loginTime = Sdk.Tools.str2Long(info.loginTime);
                        homeboy.headIconUrl = info.headiconurl;
                        homeboy.lv_vip = info.vip;
                        homeboy.yesterdayContribution = info.yesContribution;
                        BY_GlobalData.club_Self.AddMember(homeboy);
                        
                        // readIndex is reset to the next record's start from fatherLen, so each
                        // record is read at exactly header + k*infoSize. With infoSize 400, record
                        // 2 starts at objSize + 800.
                        fatherLen += infoSize;
                        readIndex = fatherLen;
                    }
                    // The club's member count is corrected to the number of members parsed, and
                    // the club header is redrawn.
                    if (BY_GlobalData.club_Self.memberCount != BY_GlobalData.club_Self.homeboys.Count)
                    {
                        BY_GlobalData.club_Self.memberCount = BY_GlobalData.club_Self.homeboys.Count;
                        UI_Faction.self.RefreshClubInfo();
                    }
                    // Today records follow all info records and are matched to members by
                    // position, not by id, so they line up only while homeboys keeps the order the
                    // records were added in.
                    for (int i = 0; i < BY_GlobalData.club_Self.homeboys.Count; i++)
                    {
                        MemberToday today = XConvert.ToObject<MemberToday>(pMsg, ref readIndex);
                        HomeBoy member = BY_GlobalData.club_Self.homeboys[i];
                        member.todayContribution = today.todayContribution;
                        if (member.userID == BY_GlobalData.m_iUserId)
                        {
                            // The viewer's own today contribution is also copied into
                            // BY_GlobalData.
                            BY_GlobalData.todayContribution = member.todayContribution;
                        }
                        CPrint.printString("todayContribution = " + today.todayContribution);
                        fatherLen += todaySize;
                        readIndex = fatherLen;
                    }
                    //俱乐部红包排行
                    if (UI_FactionRankGS.self != null && UI_FactionRankGS.self.gameObject.activeSelf)
                    {
                        UI_FactionRankGS.self.RefreshList();
                        return;
                    }
                    if (UI_Faction.self.memberName == null)
                    {
                        UI_Faction.self.memberName = new List<string>();
                    }
                    UI_Faction.self.memberName.Clear();
                    for (int i = 0; i < BY_GlobalData.club_Self.homeboys.Count; i++)
                    {
                        // Each readPacketRecordArr entry is a pair: [0] holds a user id and [1]
                        // the amount written to that member's redPacketAwardMoney. The first match
                        // wins.
                        if (BY_GlobalData.club_Self.readPacketRecordArr != null)
                        {
                            for (int j = 0; j < BY_GlobalData.club_Self.readPacketRecordArr.Length; j++)
                            {
                                if (BY_GlobalData.club_Self.homeboys[i].userID == BY_GlobalData.club_Self.readPacketRecordArr[j][0])
                                {
                                    BY_GlobalData.club_Self.homeboys[i].redPacketAwardMoney = BY_GlobalData.club_Self.readPacketRecordArr[j][1];
                                    break;
                                }
                            }
                        }
                    }
                    // Sorted by CompareByRedCount so that indexes 0 to 2 are the first three the
                    // marquee considers.
                    BY_GlobalData.club_Self.homeboys.Sort(HomeBoy.CompareByRedCount);
                    for (int i = 0; i < BY_GlobalData.club_Self.homeboys.Count; i++)
                    {
                        // Only the first three members after sorting are considered, and only
                        // those with an amount above 0 are named. Three members with 50, 0 and 20
                        // give two names.
                        if (i < 3)
                        {
                            if (BY_GlobalData.club_Self.homeboys[i].redPacketAwardMoney > 0)
                            {
                                UI_Faction.self.memberName.Add(BY_GlobalData.club_Self.homeboys[i].nickName);
                            }
                        }
                    }
                    if (UI_Faction.self.memberName.Count > 0)
                    {
                        UI_Faction.self.btn_Running.gameObject.SetActive(true);
                        UILabel lab = UI_Faction.self.btn_Running.transform.FindChild("Label").GetComponent<UILabel>();
                        string namelist = string.Empty;
                        // One, two or three names are joined with their rank texts in NGUI color
                        // tags into a single marquee line.
                        if (UI_Faction.self.memberName.Count == 1)
                        {
                            namelist = "[fff00f]" + TextLib.GetText(enumText.alert_558) + "[ffffff]  " + UI_Faction.self.memberName[0];
                        }
                        else if (UI_Faction.self.memberName.Count == 2)
                        {
                            namelist = "[fff00f]" + TextLib.GetText(enumText.alert_558) + "[ffffff]  " + UI_Faction.self.memberName[0] + "   [fff00f]" + TextLib.GetText(enumText.alert_559) + "   [ffffff]" + UI_Faction.self.memberName[1];
                        }
                        else
                        {
                            namelist = "[fff00f]" + TextLib.GetText(enumText.alert_558) + "[ffffff]  " + UI_Faction.self.memberName[0] + "   [fff00f]" + TextLib.GetText(enumText.alert_559) + "  [ffffff]" + UI_Faction.self.memberName[1] + "   [fff00f]" + TextLib.GetText(enumText.alert_560) + "   [ffffff]" + UI_Faction.self.memberName[2];
                        }
                        // The list is cleared first so the marquee holds only this one line.
                        if (UI_Faction.self.runningPackLlightInfoArr.Count > 0)
                        {
                            UI_Faction.self.runningPackLlightInfoArr.Clear();
                        }

                        UI_Faction.self.runningPackLlightInfoArr.Add(namelist);
                        UI_Faction.self.StartRunningPackLlight();
                    }
                    else
                    {
                        UI_Faction.self.btn_Running.gameObject.SetActive(false);
                    }
                    
                    // Only while this panel is open: hide the loading label, redraw the header,
                    // sort by position, and request extended info for the first page. With 23
                    // members, max = Min(10, 23) = 10 ids are sent.
                    if (self != null && self.gameObject.activeSelf)
                    {
                        self.lab_load.gameObject.SetActive(false);
                        self.RefreshClubInfo();
                        BY_GlobalData.club_Self.homeboys.Sort(HomeBoy.CompareByPosition);
                        int max = Mathf.Min(10, BY_GlobalData.club_Self.memberCount);
                        string idStr = string.Empty;
                        for (int i = 0; i < max; i++)
                        {
                            if (i < max - 1)
                            {
                                idStr = idStr + BY_GlobalData.club_Self.homeboys[i].userID + ",";
                            }
                            else
                            {
                                idStr = idStr + BY_GlobalData.club_Self.homeboys[i].userID;
                            }
                        }
                        CPrint.printString("IDStr = " + idStr);
                        SendMsg_GetMemberExtendList(idStr);
                    }
                }
            }
            else if (byMsgType == (int)ExitClubProtocol.Msg_GetMemberBasicList)
            {
                #region
                // Same header and fixed-stride parsing as the roster reply, but with
                // MemberBasicInfo records and no today records.
                if (pMsg == null || pMsg.Length <= 0)
                    return;
                int readIndex = 0;
                Msg_result Msg = XConvert.ToObject<Msg_result>(pMsg, ref readIndex);
                CPrint.printString("iResult=" + Msg.iResult);

                CPrint.printString("mCount=" + Msg.mCount);
                BY_GlobalData.club_Self.homeboys.Clear();
                if (Msg.iResult == 0)
                {
                    int objSize = XConvert.GetObjectSize<Msg_result>();
                    int infoSize = XConvert.GetObjectSize<MemberBasicInfo>();
                    int fatherLen = objSize + 0;
                    readIndex = fatherLen;
                    for (int i = 0; i < Msg.mCount; i++)
                    {
                        MemberBasicInfo info = XConvert.ToObject<MemberBasicInfo>(pMsg, ref readIndex);
                        HomeBoy homeboy = new HomeBoy();
                        homeboy.userID = info.userID;
                        homeboy.position = (HomeBoy.HomeBoyPosition)info.clubPosition;
                        homeboy.gongixian = info.contribution;
                        homeboy.weekContribution = info.contribution;
                        homeboy.yesterdayContribution = info.yesContribution;
                        BY_GlobalData.club_Self.AddMember(homeboy);

                        fatherLen += infoSize;
                        readIndex = fatherLen;
                    }
                    if (BY_GlobalData.club_Self.memberCount != BY_GlobalData.club_Self.homeboys.Count)
                    {
                        BY_GlobalData.club_Self.memberCount = BY_GlobalData.club_Self.homeboys.Count;
                        UI_Faction.self.RefreshClubInfo();
                    }

                }
                #endregion
            }
            else if (byMsgType == (int)ExitClubProtocol.Msg_GetMemberExtendList)
            {
                #region
                // The header is read as in the roster reply, but homeboys is not cleared. The
                // records only add to members already there.
                if (pMsg == null || pMsg.Length <= 0)
                    return;
                int readIndex = 0;
                Msg_result Msg = XConvert.ToObject<Msg_result>(pMsg, ref readIndex);
                CPrint.printString("iResult=" + Msg.iResult);

                CPrint.printString("mCount=" + Msg.mCount);
                if (Msg.iResult == 0)
                {
                    int objSize = XConvert.GetObjectSize<Msg_result>();
                    int infoSize = XConvert.GetObjectSize<MemberExtendInfo>();
                    int fatherLen = objSize + 0;
                    readIndex = fatherLen;
                    for (int i = 0; i < Msg.mCount; i++)
                    {
                        MemberExtendInfo info = XConvert.ToObject<MemberExtendInfo>(pMsg, ref readIndex);

                        // Each record is matched to members by userID. Records with an id not in
                        // homeboys change nothing.
                        for (int j = 0; j < BY_GlobalData.club_Self.homeboys.Count; j++)
                        {
                            HomeBoy homeboy = BY_GlobalData.club_Self.homeboys[j];
                            if (info.userID == homeboy.userID)
                            {
                                homeboy.nickName = info.nickName;
                                homeboy.sex = info.sex;
                                homeboy.lv = info.lv;
                                homeboy.headIconUrl = info.headiconurl;
                                homeboy.loginTime = Sdk.Tools.str2Long(info.loginTime);
                                CPrint.printString("UI_FactionMember 最后登录时间 msg.loginTime = " + info.loginTime + ",homeBoy.loginTime = " + homeboy.loginTime);
                                homeboy.lv_vip = info.vip;
                            }
                        }
                    }
                    // Rebuilds the current page with the merged details. self must be set when
                    // this reply arrives.
                    self.InitMemberList();
                }
                #endregion
            }
            else if (byMsgType == (int)ExitClubProtocol.Msg_ClubAdjustMem)
            {
                #region
                // Uses the static member and go_btn saved by the btn_adjust click. The position
                // flips Common to vice or vice to Common locally, without reading a result from
                // the payload.
                UILabel lab_member_position_old = go_btn.transform.FindChild("lab_position").GetComponent<UILabel>();
                if (member.position == HomeBoy.HomeBoyPosition.Type_Common)
                {
                    member.position = HomeBoy.HomeBoyPosition.Type_vice;
                    lab_member_position_old.text = TextLib.GetText(enumText.alert_399);
                }
                else if (member.position == HomeBoy.HomeBoyPosition.Type_vice)
                {
                    member.position = HomeBoy.HomeBoyPosition.Type_Common;
                    lab_member_position_old.text = TextLib.GetText(enumText.alert_400);
                }
                // Re-sorted so the changed member moves to its new place, then the page is
                // rebuilt.
                BY_GlobalData.club_Self.homeboys.Sort(HomeBoy.CompareByPosition);
                self.InitMemberList();
                #endregion
            }
            else if (byMsgType == (int)ExitClubProtocol.Msg_RemoveClubMember)
            {
                #region
                // Removes the selected ids from the roster and subtracts their count from
                // memberCount. The selection is then cleared and the view goes back to the first
                // page.
                for (int i = 0; i < removeIDArr.Count; i++)
                {
                    BY_GlobalData.club_Self.RemoveMember(removeIDArr[i]);
                }
                BY_GlobalData.club_Self.memberCount -= removeIDArr.Count;
                UI_Faction.self.RefreshClubInfo();
                removeIDArr.Clear();
                Sdk.Tools.DestroyChild(self.table_Member.transform);
                loadTime = 0;
                self.RefreshClubInfo();
                self.InitMemberList();
                #endregion
            }
            else if (byMsgType == (int)ExitClubProtocol.Msg_ExitClub)
            {
                #region
                // Clears club membership flags, restores the lobby, stops the marquee, and hides
                // both club panels.
                BY_GlobalData.isAddClub = false;
                BY_GlobalData.clubMoney = 0;
                self.ExitClubUI();
                UI_Faction.self.runningPackLlightInfoArr.Clear();
                UI_Faction.self.CancleRunning();
                self.PlayUIOpenVClose(1, "Close");

                UI_Faction.self.gameObject.SetActive(false);
                BY_AlertPanel.m_instance.isInClubUI = false;
                UI_FactionChat.curCFriend = null;
                #endregion
            }
            else if (byMsgType == (int)ExitClubProtocol.Msg_ClubInvite)
            {
                #region
                // Invite reply: only shows a tip.
                string strInfo = TextLib.GetText(enumText.alert_384);
                BY_LbTipsPanel.self.DisplayMainTips(strInfo);
                return;
                #endregion
            }
            else if (byMsgType == (int)ExitClubProtocol.Msg_ClubChange)
            {
                #region
                // Takes the new notice from the input still holding the sent text, then closes the
                // edit panel, clears the input and redraws the header.
                BY_GlobalData.club_Self.inNote = self.noticeInput.value;
                self.panel_Resive.gameObject.gameObject.SetActive(false);
                self.noticeInput.value = string.Empty;
                self.RefreshClubInfo();
                #endregion
            }

        }
        /// <summary>
        /// True while the manage list is shown. InitMemberList and RefreshMemList read it to choose
        /// the table, the clone template and the row controls. ShowUI resets it to false.
        /// </summary>
        public static bool isAdjust = false;
        /// <summary>
        /// Ids picked for removal, at most five because of the check in OnClick. It is static, so
        /// it outlives row rebuilds, and it is cleared by Close and by the removal reply.
        /// </summary>
        public static List<int> removeIDArr = new List<int>();
        /// <summary>
        /// Comma-joined ids built by the btn_remove click and sent by OnClickBtnOK3.
        /// </summary>
        string idStr = string.Empty;

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_Invite
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int inviteID;
        }

        #region 邀请好友
        /// <summary>
        /// Sends one invite for the given user id. The reply only shows a tip.
        /// </summary>
        void SendMsg_Invite(int inviteID)
        {
            #region
            CPrint.printString(TAG + "SendMsg_Invite");
            sendMsg_Invite msg = new sendMsg_Invite();
            msg.inviteID = inviteID;
            BY_LbHttpMsgReq.HttpSendMsg((byte)ExitClubProtocol.Msg_ClubInvite, msg);
            #endregion
        }
        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_Change
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int clubID;
            [MyAttribute(256)]
            public string notice;
        }
        /// <summary>
        /// Sends the club id and the new notice text. The reply handler takes the stored notice
        /// from noticeInput, not from this argument.
        /// </summary>
        public void SendMsg_Change(int clubID, string notice)
        {
            #region
            CPrint.printString(TAG + "SendMsg_Change");
            sendMsg_Change msg = new sendMsg_Change();
            msg.clubID = clubID;
            msg.notice = notice;
            BY_LbHttpMsgReq.HttpSendMsg((byte)ExitClubProtocol.Msg_ClubChange, msg);
            #endregion
        }
        #endregion
        #endregion

    }
}
