/*
 * Drives the club browsing and joining panel: ShowUI requests a page of clubs over HTTP, and the
 * static MsgResultDo decodes each reply and reaches the live panel through self to fill the table,
 * enter search mode or update the apply state. Rows are reused rather than destroyed. They move
 * between the visible table and two inactive pool transforms, while tempList2_ClubList keeps the
 * normal list aside during name-search results. Clicking a row stores its Faction in obj_Club and
 * asks UI_Faction for details. The apply button then sends a request or a direct join, chosen by
 * obj_Club.joinType.
 */
using System.Collections.Generic;
using Sdk;
using PokerCommon.Model.Msg;
using PokerUtil;
using UnityEngine;
using System.Runtime.InteropServices;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Util;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// MsgResultDo is static and works on the instance stored in self by Awake, so list and apply
    /// replies update whichever panel was last awoken.
    /// </summary>
    public class UI_FactionList : BY_BasePanel
    {
        const string TAG = "UI_FactionList ";

        const string pfbName = "UI_FactionList";

        /// <summary>
        /// Prefab identifiers passed to UIManager.OpenUI: the create-club panel opens from
        /// btn_creat, and the faction panel opens after a direct-join reply.
        /// </summary>
        const string pfbName_CreateClub = "178";  // 创建俱乐部界面
        const string pfbName_Faction = "174";     // 俱乐部界面

        /// <summary>
        /// Message type ids sent through BY_LbHttpMsgReq and matched again in MsgResultDo to choose
        /// how a reply is decoded.
        /// </summary>
        const int CLUB_APPLYADD = 134;            // 申请加入公会
        const int CLUB_GETLISTBYNAME = 140;       // 按名称搜索俱乐部
        const int CLUB_GETAPPLYLIST = 147;        // 俱乐部申请列表
        const int CLUB_APPLYADDDIRECT = 151;      // 直接加入公会

        public static UI_Faction factionInfo;

        public UIButton btn_close;
        public UIButton btn_creat;
        public UIButton btn_search;
        public UIScrollView scrollView;
        public UITable table;
        public UISprite clone_ClubItem;
        public UIInput searchInput;
        public UILabel lab_Tishi;
        public UIButton btn_apply;
        public UILabel lab_AdminName;
        public UILabel lab_Notice;
        public UITexture head_tex;
        public UISprite spr_Adminsex;
        public UILabel lab_AdminVip;
        public UIButton btn_change;
        public UILabel lab_HaveApply;
        public UIButton btn_mask;
        public UISprite spr_AdminVip;
                public UISprite spr_Name;
                public UISprite spr_Member;
                public UISprite spr_Lv;
                public UISprite spr_Week;
                public UISprite spr_top;
                public UILabel lab_Title;
                public UISprite spr_Apply;
                public UISprite spr_Creat;
                public UISprite spr_Change;
                public UISprite spr_AdminBg;
                public UISprite head_sprBg;
        /// <summary>
        /// Inactive parent holding pooled rows of the normal club list; tempList_ClubList lists the
        /// rows parked under it so AddClubList type 0 can reuse them.
        /// </summary>
        Transform tempTm_ClubList;

        List<GameObject> tempList_ClubList = new List<GameObject>();

        public Faction obj_Club;    // 选中的俱乐部对象
        /// <summary>
        /// Inactive parent and list for pooled search-result rows, reused by AddClubList type 1.
        /// </summary>
        Transform tempTm_SearchList;
        List<GameObject> tempList_SearchList = new List<GameObject>();
        /// <summary>
        /// Row currently showing its spr_select highlight, set when a list's first row is
        /// auto-selected or a row is clicked, so the highlight can later be moved off it.
        /// </summary>
        GameObject go_Club;
        /// <summary>
        /// Reset to 1 by ShowUI and Close; it is both the requested page and the page part of each
        /// row's name.
        /// </summary>
        int curPage = 1;  // 当前请求的俱乐部列表页

        Link link_ApplyClubItem;    // 申请加入俱乐部按钮上的link
        public bool isShowSearchListState;  // true:当前俱乐部列表是搜索显示状态
        /// <summary>
        /// Set true when details are requested for a listed row and false for a numeric ID search;
        /// this class only writes it.
        /// </summary>
        public bool isGetClubInfo;  // true:可以获取俱乐部信息
        /// <summary>
        /// While true every click reaching OnClick is ignored; ShowUI resets it to false.
        /// </summary>
        public static bool isSending;   // 发送消息中

        // 用来储存备份加入俱乐部界面显示的俱乐部item
        List<GameObject> tempList2_ClubList = new List<GameObject>();
        /// <summary>
        /// Live instance used by the static MsgResultDo; set in Awake and cleared in DestroyUI.
        /// </summary>
        public static UI_FactionList self = null;

        /// <summary>
        /// onChange is hooked to OnSubmit as well as onSubmit, so emptying the search box by
        /// deleting text restores the normal list at once instead of waiting for a submit.
        /// </summary>
        public override void Awake()
        {
            self = this;

            base.Awake(); // 如果没有继承的方法调用父类方法只需把父类继承关掉继承方法写在这里
            // The row template stays hidden; AddClubList clones it only when the matching pool is
            // empty.
            clone_ClubItem.gameObject.SetActive(false);
            searchInput.onSubmit.Add(new EventDelegate(OnSubmit));
            searchInput.onChange.Add(new EventDelegate(OnSubmit));
            // Both pool parents are found by child name and deactivated, so rows parked under them
            // disappear without being destroyed.
            tempTm_ClubList = transform.Find("tempTm_ClubList");
            tempTm_ClubList.gameObject.SetActive(false);
            tempTm_SearchList = transform.Find("tempTm_SearchList");
            tempTm_SearchList.gameObject.SetActive(false);
                      spr_AdminBg.transform.FindChild("Label").GetComponent<UILabel>().text = TextLib.GetText("alert_489");
                      GameTools.SetPicUISprite(btn_creat.transform.FindChild("spr_Creat").GetComponent<UISprite>(), "by_jlb_btn_cj", true);
                      GameTools.SetPicUISprite(btn_change.transform.FindChild("spr_Change").GetComponent<UISprite>(), "by_jlb_btn_hyp", true);
                      searchInput.transform.FindChild("Label").GetComponent<UILabel>().text = TextLib.GetText("alert_408"); 
                      GameTools.SetPicUISprite(spr_Name, "by_jlb_xm_nc", true);
                      GameTools.SetPicUISprite(spr_Lv, "by_jlb_xm_dj", true);
                      GameTools.SetPicUISprite(spr_Member, "by_jlb_xm_cy", true);
                      GameTools.SetPicUISprite(spr_Week, "by_jlb_xm_jrgx", true);
                      GameTools.SetPicUISprite(spr_top, "by_jlb_title_tj", true);
                      GameTools.SetPicUISprite(spr_Apply, "by_jlb_btn_sqjr", true);
                      GameTools.SetPicUISprite(spr_Creat, "by_jlb_btn_cj", true);
                      GameTools.SetPicUISprite(spr_Change, "by_jlb_btn_hyp", true);
                      lab_Title.text = TextLib.GetText("alert_493");
        }

        public override void Start()
        {
            base.Start(); // 如果没有继承Start方法只需把父类继承关掉重新继承Start方法写在这里
        }

        /// <summary>
        /// Routes each click by comparing the clicked GameObject with the buttons; rows are
        /// recognized by the ClubItem_ prefix that AddClubList gives their names.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            CPrint.printString(TAG + "OnClick() go=" + go.name + ",isSending=" + isSending);

            if (isSending)
                return;

            if (go == btn_close.gameObject)
            {
                PlayUIOpenVClose(1, "Close");
                
            }
            else if (go == btn_creat.gameObject)    // 创建俱乐部按钮
            {
                UIManager.OpenUI(pfbName_CreateClub, null, 0f, 0f);

            }
            else if (go == btn_search.gameObject)    // 搜索按钮
            {
                // An empty query shows a tip instead of sending anything.
                if (string.IsNullOrEmpty(searchInput.value))
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_375"));
                    return;
                }

                string str = searchInput.value;

                // A query made only of digits is treated as a club ID and looked up through
                // UI_Faction without touching the list; any other text becomes a name search whose
                // reply switches the list into search mode.
                if (Tools.checkAllNumber(str))
                {
                    isGetClubInfo = false;
                    CPrint.printString("str_Aft =" + int.Parse(str));
                    UI_Faction.SenMsg_Search(int.Parse(str));
                }
                else
                {
                    SendMsg_SearchClub(str);
                }
            }
            else if (go == btn_apply.gameObject)   // 申请加入公会按钮
            {
                CPrint.printString("obj_Club.joinType = " + obj_Club.joinType);
                // joinType 3 and above joins directly, and that reply closes this panel and opens
                // the faction panel; lower values send an application, whose reply marks the club
                // as applied.
                if (obj_Club.joinType >= 3)
                {
                    SendMsg_DirectApply(obj_Club.id);
                }else
                {
                    SendMsg_Apply(obj_Club.id);
                }
            }
            else if (go.name.Contains("ClubItem_"))
            {
                Link link = go.transform.GetComponent<Link>();
                if (link == null)
                    return;

                object linkObj = link.LinkObject;
                if (linkObj == null)
                    return;

                // Moves the highlight from the previous selection to the clicked row, then
                // requests that club's details.
                isGetClubInfo = true;
                Faction club = (Faction)linkObj;
                obj_Club = club;
                go_Club.transform.FindChild("spr_select").gameObject.SetActive(false);
                go.transform.FindChild("spr_select").gameObject.SetActive(true);
                go_Club = go;
                CPrint.printString("clubID = " + club.id);
                UI_Faction.SenMsg_Search(club.id);
            }
            else if (go == btn_change.gameObject) // 换一批俱乐部
            {
                // The mask covers the change button until HideBtn runs 10 seconds later through
                // Invoke; clicking the mask meanwhile only shows a tip.
                btn_mask.gameObject.SetActive(true);
                Invoke("HideBtn", 10);

                // Current rows go back to the pool first so AddClubList can reuse them for the new
                // page.
                BackupClubItem();
                SendMsg_GetClubList(curPage);
            }
            else if (go == btn_mask.gameObject) // 换一批俱乐部遮罩按钮
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_356"));
                return;
            }
        }

        void HideBtn()
        {
            btn_mask.gameObject.SetActive(false);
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

        /// <summary>
        /// Resets the panel before hiding it: lobby panels come back, curPage returns to 1, rows
        /// are pooled, search mode is turned off and the input is emptied.
        /// </summary>
        public void Close()
        {
            ExitClubUI();
            BY_AlertPanel.m_instance.isInClubUI = false;
            curPage = 1;
            BackupClubItem();
            // The flag is cleared before the input, so if clearing the input raises onChange,
            // OnSubmit returns early instead of restoring the saved list.
            isShowSearchListState = false;
            searchInput.value = string.Empty;
            HideUI();
        }

        /// <summary>
        /// Reshows the lobby panels that ShowUI hid; a default mode selection is switched to
        /// Index_CopyMap before BackToModeSelect is called.
        /// </summary>
        public void ExitClubUI()
        {
            UI_Lb_Bottom.self.ShowUI(null);
            UI_ModeSelect.self.ShowUI(null);
            UI_LbBg.self.gameObject.SetActive(true);
            if (UI_ModeSelect.index_ModeSelected == UI_ModeSelect.ModeIndex.Index_Default)
                UI_ModeSelect.index_ModeSelected = UI_ModeSelect.ModeIndex.Index_CopyMap;
            UI_ModeSelect.BackToModeSelect();
            UI_Lb_Top.self.ShowUI(null);
            if(UI_RankingPanel.self != null)
            {
                UI_RankingPanel.self.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Each show starts fresh at page 1 with the tip hidden and a list request sent, marks the
        /// alert panel as in the club UI (Close clears this), and hides the lobby background, mode
        /// select and any bag, ranking or island views.
        /// </summary>
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);

            Debug.LogError("UI_Lb_Bottom2.applyClubIdArr = " + BY_GlobalData.applyClubIdArrStr);

            isSending = false;
            curPage = 1;

            LabReadMoreFormLib();
            lab_Tishi.gameObject.SetActive(false);
            SendMsg_GetClubList(curPage);

            BY_AlertPanel.m_instance.isInClubUI = true;
            PlayUIOpenVClose(0, null);
            UI_RunningPackLlight.self.gameObject.SetActive(false);
            UI_LbBg.self.gameObject.SetActive(false);
            if(UI_Bag.self != null)
            {
                UI_Bag.self.HideUI();
            }
            UI_ModeSelect.self.HideUI();
            if(UI_RankingPanel.self != null)
            {
                UI_RankingPanel.self.HideUI();
            }
            if (BY_LbIslandPanel.instance != null) BY_LbIslandPanel.instance.m_goIsland.gameObject.SetActive(false);
        }

        private void LabReadMoreFormLib()
        {
            if (isReadFromLib == false)
                return;
        }

        // 显示俱乐部信息
        public void ShowClubInfo(Faction club)
        {
            // Fills the admin area for a club: head image download, name, notice, sex icon (1 is
            // female, anything else male) and a VIP badge hidden at VIP 0. It then decides between
            // the apply button and a status label. A null club is only logged.
            CPrint.printString("显示俱乐部信息");
            if (club == null)
            {
                CPrint.printString("俱乐部为空");
                return;
            }
            FriendManage.DownloadFriendHead(club.adminHeadUrl, null, head_tex);
            lab_AdminName.text = club.name_Admin;
            lab_Notice.text = club.inNote;

            if (club.adminsex == 1)
            {
                PicLib.SetUISpriteByNum(spr_Adminsex, "by_lobby_rank_female");
            }
            else
            {
                PicLib.SetUISpriteByNum(spr_Adminsex, "by_lobby_rank_male");
            }

            if (club.adminvip == 0)
            {
                spr_AdminVip.gameObject.SetActive(false);
            }else
            {
                spr_AdminVip.gameObject.SetActive(true);
                lab_AdminVip.text = club.adminvip.ToString();
            }

            // The applied-ID string is wrapped in commas so whole IDs are compared. With "5,12",
            // club 12 finds ",12," in ",5,12,", but club 1 does not find ",1,". An already-applied
            // club shows the applied label and no button.
            if (!string.IsNullOrEmpty(BY_GlobalData.applyClubIdArrStr) &&
                ("," + BY_GlobalData.applyClubIdArrStr + ",").Contains("," + club.id + ","))
            {
                btn_apply.gameObject.SetActive(false);
                lab_HaveApply.text = TextLib.GetText("alert_545");
                lab_HaveApply.gameObject.SetActive(true);
            }
            else
            {
                // joinType 1 or 4 requires the player's level, and 2 or 5 the gun bet value, to
                // reach club.lvlimit. For example, lvlimit 20 with level 15 shows alert_527 filled
                // with 20 and hides the button. Other types, or meeting the limit, show the
                // button.
                BY_LbPlayerNode meNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;
                if (club.joinType == 1 || club.joinType == 4)
                {
                    if (meNode.m_iBuYuLevel < club.lvlimit)
                    {
                        lab_HaveApply.text = TextLib.GetText("alert_527", club.lvlimit);
                        lab_HaveApply.gameObject.SetActive(true);
                        btn_apply.gameObject.SetActive(false);
                        return;
                    }
                }

                if(club.joinType == 2 || club.joinType == 5)
                {
                    if(meNode.m_iGunBetValue < club.lvlimit)
                    {
                        lab_HaveApply.text = TextLib.GetText("alert_528", club.lvlimit);
                        lab_HaveApply.gameObject.SetActive(true);
                        btn_apply.gameObject.SetActive(false);
                        return;
                    }

                }

                lab_HaveApply.text = TextLib.GetText("alert_545");
                btn_apply.gameObject.SetActive(true);
                lab_HaveApply.gameObject.SetActive(false);
            }

        }
        /// <summary>
        /// Toggles only the admin header parts; callers handle the apply button and status label
        /// separately.
        /// </summary>
        public void showInfo(bool isShow)
        {
            head_sprBg.gameObject.SetActive(isShow);
            lab_AdminName.gameObject.SetActive(isShow);
            lab_Notice.gameObject.SetActive(isShow);
            spr_AdminBg.gameObject.SetActive(isShow);
            spr_Adminsex.gameObject.SetActive(isShow);
        }
        // type:0 加入条件下显示的俱乐部列表，1：按ID搜索下显示的俱乐部列表
        public void AddClubList(int type, List<Faction> clubList, int page = 0)
        {
            // A null or empty list shows the no-club tip and hides the details only in normal
            // mode; in search mode it returns without changing the table.
            if (clubList == null || clubList.Count <= 0)
            {
                if (!isShowSearchListState)
                {
                    lab_Tishi.text = TextLib.GetText("alert_378");
                    lab_Tishi.gameObject.SetActive(true);
                    showInfo(false);
                    lab_HaveApply.gameObject.SetActive(false);
                    btn_apply.gameObject.SetActive(false);
                }
                return;
            }

            showInfo(true);
            lab_Tishi.gameObject.SetActive(false);

            for (int i = 0; i < clubList.Count; i++)
            {
                // 俱乐部信息
                Faction club = clubList[i];
                if (club == null)
                    continue;

                GameObject clubItem = null;
                // Rows come from the end of the pool matching type and are reparented to the
                // table; a new clone is made only when that pool is empty. Pooled rows keep old
                // content, so every field below is rewritten.
                if (type == 0 && tempList_ClubList.Count > 0)
                {
                    clubItem = tempList_ClubList[tempList_ClubList.Count - 1];
                    tempList_ClubList.RemoveAt(tempList_ClubList.Count - 1);
                    clubItem.transform.parent = table.transform;

                }
                else if (type == 1 && tempList_SearchList.Count > 0)
                {
                    clubItem = tempList_SearchList[tempList_SearchList.Count - 1];
                    tempList_SearchList.RemoveAt(tempList_SearchList.Count - 1);
                    clubItem.transform.parent = table.transform;
                }

                if (clubItem == null)
                {
                    clubItem = Tools.Instantiate(clone_ClubItem.gameObject, table.transform, Vector3.zero, Vector3.one);
                }

                // OnClick relies on the ClubItem_ prefix. The suffix is built from the page digits
                // followed by the index; for example, page 1 and index 2 give "12" before
                // Tools.str2int and Tools.addPrefix are applied.
                clubItem.name = "ClubItem_" + Tools.addPrefix(Tools.str2int(page + string.Empty + i), "0", 4);

                Transform clubTm = clubItem.transform;

                // 俱乐部IDLink脚本
                AddClick(clubItem);

                // flag
                UISprite spr_flag = clubTm.FindChild("spr_flag").GetComponent<UISprite>();
                // Flag numbers of 0 or below fall back to flag 1, and the flag sprite is set only
                // if FactionData has an entry for that number.
                if (club.num_Flag <= 0)
                    club.num_Flag = 1;
                FactionFlagData fflagData = FactionData.GetFactionFlagByNum(club.num_Flag);
                if (fflagData != null)
                {
                    PicLib.SetUISpriteByNum(spr_flag, fflagData.icon_flag, false, 0, 0);
                }

                // lv
                UILabel lab_lv = clubTm.FindChild("lab_lv").GetComponent<UILabel>();
                lab_lv.text = "Lv." + club.lv;

                // 公会名称
                UILabel lab_name = clubTm.FindChild("lab_name").GetComponent<UILabel>();
                lab_name.text = club.name_Club;
                GameTools.SetLabText_LimitW(lab_name, 140, 100);

                // 成员人数
                UILabel lab_membernum = clubTm.FindChild("lab_membernum").GetComponent<UILabel>();
                // Shows members against the capacity FactionData gives for the club's level; 12
                // members at a level allowing 30 reads "12/30".
                lab_membernum.text = club.memberCount + "/" + FactionData.GetFactionDataByLv(club.lv).memberCount;

                //  排名
                UISprite sprite_rank = clubTm.FindChild("spr_rank").GetComponent<UISprite>();
                UILabel	lab_Rank = clubTm.FindChild("spr_rank/lab_Rank").GetComponent<UILabel>();
                // The rank badge is hidden for every row in this list.
                lab_Rank.gameObject.SetActive(false);
                sprite_rank.gameObject.SetActive(false);

                // 公会编号ID
                UILabel lab_ID = clubTm.FindChild("lab_ID").GetComponent<UILabel>();
                lab_ID.text = TextLib.GetText("alert_573") + club.id;

                //  贡献值
                UILabel lab_Contribute = clubTm.FindChild("lab_Contribute").GetComponent<UILabel>();
                lab_Contribute.text = club.todayContribution + "";

                UISprite spr_haveApply = clubTm.FindChild("spr_haveApply").GetComponent<UISprite>();
                UISprite spr_select = clubTm.FindChild("spr_select").GetComponent<UISprite>();
                // Every row starts unselected; only the row at index 0 is highlighted below.
                spr_select.gameObject.SetActive(false);

                // item上的link
                Link link = clubItem.GetComponent<Link>();
                if (link == null)
                {
                    link = clubItem.AddComponent<Link>();
                }

                // The Faction is stored on the row's Link so a click can recover it.
                link.LinkObject = club;

                // The row at index 0 is selected automatically and its details are requested, so a
                // fresh list opens with one club's info shown.
                if(i == 0)
                {
                    isGetClubInfo = true;
                    spr_select.gameObject.SetActive(true);
                    UI_Faction.SenMsg_Search(club.id);
                    go_Club = clubItem;
                }

                clubItem.SetActive(true);
            }

            // repositionNow makes the UITable lay out its children again on its next update,
            // including the reused rows.
            table.repositionNow = true;

            GameTools.SetUIScrollViewScroll(scrollView, table.transform, 4);
        }

        // 进入显示指定俱乐部的状态
        public void EnterShowSearchListState()
        {
            // When already in search mode, the previous results go back to the search pool.
            // Children are walked from last to first because each reparent removes a child from
            // the table and shifts the indices. The saved normal list is left as is.
            if (isShowSearchListState)
            {
                for (int i = table.transform.childCount - 1; i >= 0; i--)
                {
                    Transform tmSearch = table.transform.GetChild(i);
                    tempList_SearchList.Add(tmSearch.gameObject);
                    tmSearch.parent = tempTm_SearchList;
                }
                return;
            }

            // On first entry the normal rows are recorded in tempList2_ClubList and moved to the
            // club pool parent in a second pass, since reparenting inside the first loop would
            // skip children. They are not added to tempList_ClubList, so AddClubList type 0 cannot
            // reuse them while saved.
            isShowSearchListState = true;
            tempList2_ClubList.Clear();

            for (int i = 0; i < table.transform.childCount; i++)
            {
                Transform tmChild = table.transform.GetChild(i);
                tempList2_ClubList.Add(tmChild.gameObject);
            }

            for (int i = 0; i < tempList2_ClubList.Count; i++)
            {
                tempList2_ClubList[i].transform.parent = tempTm_ClubList;
            }
        }

        /// <summary>
        /// Restores the list saved on entering search mode. BackupClubItem runs while the flag is
        /// still true, so it parks the search rows and also adds the saved rows to
        /// tempList_ClubList. The loop below moves them back to the table and removes them from
        /// that pool list again, so they are not reused.
        /// </summary>
        void ExitShowSearchListState()
        {
            BackupClubItem();

            isShowSearchListState = false;
            int dd = tempList2_ClubList.Count;
            for (int i = 0; i < tempList2_ClubList.Count; i++)
            {
                tempList2_ClubList[i].transform.parent = table.transform;
                tempList2_ClubList[i].transform.FindChild("spr_select").gameObject.SetActive(false);
                tempList_ClubList.Remove(tempList2_ClubList[i]);
            }
            tempList2_ClubList.Clear();

            // With nothing restored the no-club tip shows. Otherwise the first row is reselected
            // and its details requested, and every other highlight is cleared.
            if (table.transform.childCount == 0)
            {
                lab_Tishi.text = TextLib.GetText("alert_378");
                lab_Tishi.gameObject.SetActive(true);
            }
            else
            {
                lab_Tishi.gameObject.SetActive(false);
                int len = table.transform.childCount;
                for (int i = 0; i < len; ++i)
                {
                    if (i == 0)
                    {
                        isGetClubInfo = true;
                        Link link = table.transform.GetChild(0).transform.GetComponent<Link>();
                        object linkObj = link.LinkObject;
                        Faction club = (Faction)linkObj;
                        UI_Faction.SenMsg_Search(club.id);
                        go_Club = table.transform.GetChild(i).gameObject;
                        table.transform.GetChild(0).transform.FindChild("spr_select").gameObject.SetActive(true);
                    }
                    else
                        table.transform.GetChild(i).transform.FindChild("spr_select").gameObject.SetActive(false);
                }
            }

            table.repositionNow = true;

            GameTools.SetUIScrollViewScroll(scrollView, table.transform, 4);
        }

        void OnSubmit()
        {
            // Runs on both submit and change of the search box, but acts only in search mode and
            // only when the box is empty, returning to the normal list.
            if (!isShowSearchListState)
                return;
            CPrint.printError(TAG + "OnSubmit()");
            if (string.IsNullOrEmpty(searchInput.value))   // 输入框内容为空
            {
                ExitShowSearchListState();
            }
        }

        void OnDragFinished()
        {
            // Only logs, and only when dir is positive, the drag has finished and the scroll view
            // reports reaching its top or bottom.
            if (scrollView.dir > 0 && scrollView.isDragFinished && scrollView.isToTopOrBottom)
            {
                CPrint.printError(TAG + "向下到底了");
            }
        }

        // 备份当前所有的俱乐部对象
        void BackupClubItem()
        {
            // In search mode, visible rows join the search pool and all pooled search rows are
            // reparented. The saved normal rows are also returned to the club pool and its list,
            // while tempList2_ClubList still keeps them. In normal mode, visible rows simply join
            // the club pool.
            if (isShowSearchListState)  // 当前俱乐部列表是搜索显示状态
            {
                for (int i = 0; i < table.transform.childCount; i++)
                {
                    Transform tmChild = table.transform.GetChild(i);
                    tempList_SearchList.Add(tmChild.gameObject);
                }

                for (int i = 0; i < tempList_SearchList.Count; i++)
                {
                    tempList_SearchList[i].transform.parent = tempTm_SearchList;
                }

                for (int i = 0; i < tempList2_ClubList.Count; i++)
                {
                    tempList2_ClubList[i].transform.parent = tempTm_ClubList;
                    tempList_ClubList.Add(tempList2_ClubList[i]);
                }
            }
            else
            {
                for (int i = 0; i < table.transform.childCount; i++)
                {
                    Transform tmChild = table.transform.GetChild(i);
                    tempList_ClubList.Add(tmChild.gameObject);
                }

                for (int i = 0; i < tempList_ClubList.Count; i++)
                {
                    tempList_ClubList[i].transform.parent = tempTm_ClubList;
                }
            }
        }

        /// <summary>
        /// SendMsg_GetClubList角色申请加入公会列表数据
        /// </summary>
        /// <param name="page">当前页码</param>
        void SendMsg_GetClubList(int page)
        {
            // The request carries only the page; MsgResultDo handles the reply under
            // CLUB_GETAPPLYLIST.
            CPrint.printString(TAG + "SendMsg_GetClubList() page=" + page);
            MsgSend_GetClubList msg = new MsgSend_GetClubList();
            msg.page = page;
            BY_LbHttpMsgReq.HttpSendMsg(CLUB_GETAPPLYLIST, msg);
        }

        /// <summary>
        /// SendMsg_Apply申请加入公会
        /// </summary>
        /// <param name="clubId">公会ID</param>
        void SendMsg_Apply(int clubId)
        {
            CPrint.printString(TAG + "SendMsg_Apply() clubId=" + clubId);
            MsgSend_SendApply msg = new MsgSend_SendApply();
            msg.clubId = clubId;
            BY_LbHttpMsgReq.HttpSendMsg(CLUB_APPLYADD, msg);
        }

        /// <summary>
        /// Same payload as SendMsg_Apply, sent under CLUB_APPLYADDDIRECT so the reply takes the
        /// direct-join path in MsgResultDo.
        /// </summary>
        void SendMsg_DirectApply(int clubId)
        {
            CPrint.printString(TAG + "SendMsg_Apply() clubId=" + clubId);
            MsgSend_SendApply msg = new MsgSend_SendApply();
            msg.clubId = clubId;
            BY_LbHttpMsgReq.HttpSendMsg(CLUB_APPLYADDDIRECT, msg);
        }

        void SendMsg_SearchClub(string clubName)
        {
            // Sends the raw query text; the reply arrives as CLUB_GETLISTBYNAME and switches the
            // list into search mode.
            CPrint.printString(TAG + "SendMsg_SearchClub() clubName=" + clubName);
            MsgSend_SearchClub msg = new MsgSend_SearchClub();
            msg.clubName = clubName;
            BY_LbHttpMsgReq.HttpSendMsg(CLUB_GETLISTBYNAME, msg);
        }

        public static void MsgResultDo(int msgType, byte[] pMsg)
        {
            // Null or empty payloads are logged and dropped before any decoding.
            if (pMsg == null || pMsg.Length <= 0)
            {
                CPrint.printWarning(TAG + "pMsg=" + pMsg);
                return;
            }

            if(msgType == CLUB_GETAPPLYLIST || msgType == CLUB_GETLISTBYNAME)
            {
                int pos = 0;
                MsgResult_GetClubList msgResult = XConvert.ToObject<MsgResult_GetClubList>(pMsg, ref pos);
                CPrint.printString(TAG + "msgType=" + msgType + ",result=" + msgResult.result + ",clubCount=" + msgResult.clubCount);
                // List replies with a non-zero result are ignored, leaving the table as it was.
                if (msgResult.result != 0)
                    return;

                // A name search with no match shows a tip and hides the details. An empty
                // applyable list falls through, and AddClubList then shows its no-club tip.
                if (msgResult.clubCount == 0)   // 没有符合条件的俱乐部
                {
                    if(msgType == CLUB_GETAPPLYLIST)
                    {

                    }
                    else if(msgType == CLUB_GETLISTBYNAME)
                    {
                        BY_LbTipsPanel.self.DisplayMainTips(TextLib.GetText("alert_365"));
                        self.showInfo(false);
                        self.btn_apply.gameObject.SetActive(false);
                        self.lab_HaveApply.gameObject.SetActive(false);
                    }
                }

                // Records are read at fixed offsets rather than from where the previous read
                // stopped. With header size H and record size R from XConvert.GetObjectSize,
                // record i starts at H + i*R; for example, the third record starts at H + 2R.
                int objSize_1 = XConvert.GetObjectSize<MsgResult_GetClubList>();
                int objSize_2 = XConvert.GetObjectSize<MsgResult_ClubInfo>();

                int startIndex = objSize_1;
                pos = startIndex;

                List<Faction> clubList = new List<Faction>();
                for (int i = 0; i < msgResult.clubCount; i++)
                {
                    MsgResult_ClubInfo msgClubInfo = XConvert.ToObject<MsgResult_ClubInfo>(pMsg, ref pos);
                    msgClubInfo.Print();
                    Faction clubInfo = new Faction();
                    clubInfo.id = msgClubInfo.clubId;
                    clubInfo.name_Club = msgClubInfo.clubName;
                    clubInfo.lv = msgClubInfo.clubLv;
                    clubInfo.memberCount = msgClubInfo.memberCount;
                    clubInfo.todayContribution = msgClubInfo.todayContribution;
                    clubInfo.num_Flag = msgClubInfo.flagNum;
                    clubList.Add(clubInfo);

                    startIndex = startIndex + objSize_2;
                    pos = startIndex;
                }              

                // Name results first call EnterShowSearchListState to set the normal rows aside or
                // pool earlier results, then fill the table from the search pool with page 0.
                if(msgType == CLUB_GETAPPLYLIST)
                {
                    self.AddClubList(0, clubList, self.curPage);
                }
                else if(msgType == CLUB_GETLISTBYNAME)
                {
                    self.EnterShowSearchListState();
                    self.AddClubList(1, clubList, 0);
                }

            }
            else if(msgType == CLUB_APPLYADD)
            {
                int pos = 0;
                MsgResult_SendApply msgResult = XConvert.ToObject<MsgResult_SendApply>(pMsg, ref pos);
                CPrint.printString(TAG + "msgType=" + msgType + ",result=" + msgResult.result);
                if (msgResult.result != 0)
                    return;

                // A successful application hides the button, shows the applied label and appends
                // the ID to the applied list. An empty list becomes ",7" for club 7, which
                // ShowClubInfo still matches as ",,7,".
                self.lab_HaveApply.text = TextLib.GetText("alert_545");
                self.btn_apply.gameObject.SetActive(false);
                self.lab_HaveApply.gameObject.SetActive(true);
                BY_GlobalData.applyClubIdArrStr = BY_GlobalData.applyClubIdArrStr + "," + self.obj_Club.id;
            }
            else if(msgType == CLUB_APPLYADDDIRECT)
            {
                // A direct-join reply closes this panel, sets isAddClub and opens the faction
                // panel with the club ID, the global todayContribution and 0.
                self.Close();

                BY_GlobalData.isAddClub = true;
                int[] temp = new int[] { self.obj_Club.id, BY_GlobalData.todayContribution, 0 };
                UIManager.OpenUI(pfbName_Faction, temp, 0f, 0f);
            }
        }

        /// <summary>
        /// MsgSend俱乐部申请列表请求
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class MsgSend_GetClubList
        {
            /// <summary>
            /// With sequential layout the field order is the wire order: header first, then the
            /// page.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();     // 消息头           
            public int page;        // 列表当前页码
        }

        /// <summary>
        /// MsgResult俱乐部申请列表请求
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class MsgResult_GetClubList
        {
            /// <summary>
            /// Fixed-size head of a list reply; clubCount MsgResult_ClubInfo records follow it back
            /// to back.
            /// </summary>
            public int result;      // 结果
            public int clubCount;   // 俱乐部数量
        }

        /// <summary>
        /// MsgResult俱乐部申请列表请求
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult_ClubInfo
        {
            /// <summary>
            /// One record of a list reply. Its size from XConvert.GetObjectSize is the stride
            /// MsgResultDo steps by, so field order and types decide where each record starts.
            /// </summary>
            public int clubId;          // 俱乐部ID
            [MyAttribute(64)]
            public string clubName;     // 俱乐部名称
            public int clubLv;          // 俱乐部等级
            public int memberCount;     // 当前俱乐部成员人数        
            public int todayContribution;   // 贡献值
            public int flagNum;         // flag编号

            public void Print()
            {
                // Logs one decoded record; MsgResultDo calls it for each club read.
                CPrint.printString(TAG + "俱乐部信息 clubID=" + clubId + ",clubName=" + clubName + ",clubLv=" + clubLv +
                    ",memberNum=" + memberCount + ",dayContribution=" + todayContribution + ",flagNum=" + flagNum);
            }
        }

        /// <summary>
        /// MsgSend角色申请加入公会
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class MsgSend_SendApply
        {
            /// <summary>
            /// Payload for both normal and direct applications; only the message type sent with it
            /// differs.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();     // 消息头           
            public int clubId;          // 公会ID
        }

        /// <summary>
        /// MsgResult角色申请加入公会
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult_SendApply
        {
            /// <summary>
            /// A non-zero value makes MsgResultDo ignore the application reply.
            /// </summary>
            public int result;          // 结果码        
        }

        /// <summary>
        /// MsgSend按公会名称搜索俱乐部
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class MsgSend_SearchClub
        {
            /// <summary>
            /// Header first, then the query text, in the sequential order XConvert serializes.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();     // 消息头    
            [MyAttribute(64)]
            public string clubName;     // 搜索输入的俱乐部名字
        }

    }
}
