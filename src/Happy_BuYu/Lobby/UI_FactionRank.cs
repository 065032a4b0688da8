/*
 * Shows a paged ranking of clubs and a header describing one selected club. ShowUI resets to page
 * 1 and sends an HTTP request, and the static MsgResultDo parses the binary reply into Faction
 * objects kept in the static addClubList. For page 1 it builds the rows at once; for later pages
 * it shows a loading label and RemoveLoad builds the rows two seconds later. Dragging to the
 * bottom asks for the next page, and clicking a row highlights it and calls
 * UI_Faction.SenMsg_Search for that club. The same reply also carries the player's own club rank,
 * which is written into UI_Faction's rank labels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Sdk;
using Happy_BuYu.GlobalVO;
using PokerCommon.Model.Msg;
using System.Runtime.InteropServices;
using PokerUtil;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// A single live instance is reached through the static self, so the static reply handler can
    /// update it.
    /// </summary>
    public class UI_FactionRank : BY_BasePanel
    {
        /// <summary>
        /// While true, OnClick ignores every click; ShowUI resets it to false.
        /// </summary>
        public static bool isSending = false; // 是否正在发送消息
        const string TAG = "UI_FactionRank ";
        const string pfbName = "UI_FactionRank";
        /// <summary>
        /// Set in Awake and cleared in DestroyUI; MsgResultDo only touches the panel when this is
        /// non-null and active.
        /// </summary>
        public static UI_FactionRank self = null;

        public UIButton btn_close;     // 关闭
        public UIScrollView scrollView;
        public UITable table;
        public UISprite clone_ClubItem;
        /// <summary>
        /// While a later page is loading it is parented into the table; RemoveLoad and Close move
        /// it back under the panel.
        /// </summary>
        public UILabel lab_Load; // 下一页
        public UILabel lab_Alter;
        public UIButton btn_lef;
        public UIButton btn_right;
        public UILabel lab_CurPage;
        public UILabel lab_TotlePage;
        public UILabel lab_AdminName;
        public UILabel lab_Notice;
        public UITexture head_tex;
        public UISprite spr_Adminsex;
        public UILabel lab_AdminVip;
        public UILabel lab_MyRank;
        public UILabel lab_Refresh;
        public UISprite spr_ClubBg;
        public UISprite spr_AdminVip;
        public UISprite spr_AdminBg;
        public UISprite head_sprBg;
        public UISprite spr_top;
        public UISprite spr_Member;
        public UISprite spr_Lv;
        public UISprite spr_Name;
        public UISprite spr_Week;


        /// <summary>
        /// The selected club and its row object; OnClick uses them to clear the old highlight and
        /// to skip a repeat search for the same club.
        /// </summary>
        Faction obj_Club;
        GameObject go_Rank;
        /// <summary>
        /// One-based page index that is sent to the server and used to number ranks.
        /// </summary>
        int curPage = 1; // 当前页码
        /// <summary>
        /// Static holder for the last parsed page. Its count gates further paging, and RemoveLoad
        /// builds rows from it.
        /// </summary>
        static List<Faction> addClubList = new List<Faction>();
        /// <summary>
        /// False from the moment a later page is requested until RemoveLoad has built its rows;
        /// meanwhile paging and closing are blocked.
        /// </summary>
        private static bool isloadOver = true;

        #region Init
        public override void Awake()
        {
            self = this;
            base.Awake();
            // Paging is driven from drag end, not from scroll position.
            scrollView.onDragFinished = OnDragFinished;
            lab_Refresh.text = TextLib.GetText("alert_488", new object[] { "03:00" });
            GameTools.SetPicUISprite(spr_top, "by_jlb_title_jlb");
            GameTools.SetPicUISprite(spr_Member, "by_jlb_xm_cy");
            GameTools.SetPicUISprite(spr_Lv, "by_jlb_xm_dj");
            GameTools.SetPicUISprite(spr_Name, "by_jlb_xm_mc");
            GameTools.SetPicUISprite(spr_Week, "by_jlb_xm_bzgx");
            // This VIP marker is found by the same child path that ShowClubInfo later shows or
            // hides.
            GameTools.SetPicUISprite(spr_ClubBg.transform.FindChild("head_sprBg/spr_AdminVip").GetComponent<UISprite>(), "by_lobby_gz");
            spr_ClubBg.transform.FindChild("spr_AdminBg/Label").GetComponent<UILabel>().text = TextLib.GetText("alert_489");
            spr_ClubBg.transform.FindChild("lab_Title").GetComponent<UILabel>().text = TextLib.GetText("alert_493");
        }

        public override void Start()
        {
            base.Start();
        }
        #endregion

        #region ShowUI

        public override void HideUI()
        {
            base.HideUI();
        }

        public void Close()
        {
            // The loading label may have been parented into the table by MsgResultDo, so it is
            // moved out before the table's children are cleared.
            lab_Load.transform.parent = self.transform;
            // Clears any pending load so a reopened panel is not left blocked.
            isloadOver = true;

            Sdk.Tools.DestroyChild(this.table.transform);
            this.HideUI();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        /// <summary>
        /// Fills the admin header from a club; a null club returns without changing it.
        /// </summary>
        public void ShowClubInfo(Faction club)
        {
            CPrint.printString("显示俱乐部信息");
            if (club == null)
            {
                CPrint.printString("俱乐部为空");
                return;
            }

             FriendManage.DownloadFriendHead(club.adminHeadUrl, null, this.head_tex, null, true);
            this.lab_AdminName.gameObject.SetActive(true);
            this.lab_AdminName.text = club.name_Admin;
            this.lab_Notice.text = club.inNote;
            // Sex value 1 picks the female sprite, and any other value picks the male one.
            if (club.adminsex == 1)
            {
                PicLib.SetUISpriteByNum(this.spr_Adminsex, "by_lobby_rank_female");
            }
            else
            {
                PicLib.SetUISpriteByNum(this.spr_Adminsex, "by_lobby_rank_male");
            }
            // The VIP marker is shown only for a level above 0, but the level text is set in every
            // case.
            if (club.adminvip >0)
            {
                this.spr_ClubBg.transform.FindChild("head_sprBg/spr_AdminVip").gameObject.SetActive(true);
            }
            else
            {
                this.spr_ClubBg.transform.FindChild("head_sprBg/spr_AdminVip").gameObject.SetActive(false);
            }
            this.lab_AdminVip.text = club.adminvip.ToString();
        }

        /** 显示界面 */
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            isSending = false;

            // Existing rows are not removed here; Close clears them.
            this.curPage = 1;
            lab_Alter.gameObject.SetActive(false);
            lab_Load.gameObject.SetActive(false);
            // Springs the scroll view back to its origin so the list starts at the top.
            SpringPanel.Begin(scrollView.gameObject, Vector3.zero, 100f);
            PlayUIOpenVClose(0, null);
            // Rank 0 means the player's club has no rank, so a text suffix replaces the number.
            if (UI_Faction.clubRank == 0)
            {
                lab_MyRank.text = TextLib.GetText("alert_487") + TextLib.GetText("alert_539");
            }
            else
            {
                lab_MyRank.text = TextLib.GetText("alert_487") + UI_Faction.clubRank;
            }

            UI_FactionRank.SendMsg_GetClubRank(this.curPage);

            this.gameObject.SetActive(true);
        }

        public void showInfo(bool isShow)
        {
            head_sprBg.gameObject.SetActive(isShow);
            lab_AdminName.gameObject.SetActive(isShow);
            lab_Notice.gameObject.SetActive(isShow);
            spr_AdminBg.gameObject.SetActive(isShow);
            spr_Adminsex.gameObject.SetActive(isShow);
        }
        #endregion

        #region 排行列表

        /** 初始化俱乐部列表 */
        private void InitClubList(List<Faction> rankList, int page)
        {
            CPrint.printError("UI_FactionRank  page = " + page);

            // Rows are placed at x 316 and y -45 - i*90, so the third row (i 2) sits at y -225.
            int tabStartPosX = 316;
            int tabStartPosY = -45;
            int tabDistence = 90; // 条目Y坐标间隔
            // Only an empty first page shows the no-data alert and hides the header; an empty
            // later page adds no rows and leaves the header alone.
            if (rankList.Count == 0&&page==1)
            {
                lab_Alter.gameObject.SetActive(true);
                lab_Alter.text = TextLib.GetText("alert_482");
                this.showInfo(false);
                return;
            }
            this.showInfo(true);
            lab_Alter.gameObject.SetActive(false);
            for (int i = 0; i < rankList.Count; i++)
            {
                Vector3 v3 = Tools.GetVector3(tabStartPosX, tabStartPosY - i * tabDistence, 0);
                GameObject go = Tools.Instantiate(clone_ClubItem.gameObject, this.table.transform,
                    v3, Vector3.one);
                // The "ClubItem_" prefix is what OnClick matches on. The number joins the page and
                // index as text, so page 2, item 3 gives 23.
                go.name = "ClubItem_" + Tools.addPrefix(Tools.str2int(page + "" + i), "0", 4);
                go.SetActive(true);

                Transform tm = go.transform.FindChild("tm");
                UISprite spr_flag = tm.FindChild("spr_flag").GetComponent<UISprite>();
                UILabel lab_lv = tm.FindChild("lab_lv").GetComponent<UILabel>();
                UILabel lab_name = tm.FindChild("lab_name").GetComponent<UILabel>();
                UILabel lab_num = tm.FindChild("lab_membernum").GetComponent<UILabel>();
                UISprite spr_Rank = tm.FindChild("spr_rank").GetComponent<UISprite>();
                UILabel lab_Rank = tm.FindChild("lab_Rank").GetComponent<UILabel>();
                UILabel lab_Contribute = tm.FindChild("lab_Contribute").GetComponent<UILabel>();
                UILabel lab_ID = tm.FindChild("lab_ID").GetComponent<UILabel>();
                UISprite spr_SelectItem = tm.FindChild("spr_select").GetComponent<UISprite>();// 选中效果
                Faction club = rankList[i];
                // A flag number of 0 or less is replaced with 1 on the shared Faction before the
                // flag lookup.
                if (club.num_Flag <= 0)
                {
                    club.num_Flag = 1;
                }
                PicLib.SetUISpriteByNum(spr_flag, FactionData.GetFactionFlagByNum(club.num_Flag).icon_flag, false, 0, 0);

                lab_lv.text = club.lv.ToString();
                lab_name.text = club.name_Club;
                GameTools.SetLabText_LimitW(lab_name, 140, 100);
                lab_ID.text = TextLib.GetText("alert_573") + club.id;
                // Shows the member count against the capacity that FactionData gives for the
                // club's level.
                lab_num.text = club.memberCount.ToString() + "/" + FactionData.GetFactionDataByLv(club.lv).memberCount;
                string sprName_PageRank = string.Empty; // sprite名字
                // The global rank assumes ten rows per page: page 3, index 4 gives (3-1)*10+4+1 =
                // 25.
                int rank = (page - 1) * 10 + i + 1;
                // Ranks 1 to 3 get a medal sprite; other ranks hide it and show only the number.
                if (rank <= 3)
                {
                    lab_Rank.text = rank.ToString();
                    if (rank == 1)
                    {
                        sprName_PageRank = "by_level_rank_1st";
                    }
                    else if (rank == 2)
                    {
                        sprName_PageRank = "by_level_rank_2nd";
                    }
                    else if (rank == 3)
                    {
                        sprName_PageRank = "by_level_rank_3rd";
                    }
                    GameTools.SetPicUISprite(spr_Rank, sprName_PageRank, false);
                }
                else
                {
                    spr_Rank.gameObject.SetActive(false);
                    lab_Rank.text = rank.ToString();
                }

                lab_Contribute.text = club.todayContribution.ToString();
                // The Link carries the Faction so OnClick can recover the club from the clicked
                // row.
                Link lin = go.GetComponent<Link>();
                if (lin == null)
                {
                    lin = go.AddComponent<Link>();
                }
                lin.LinkObject = club;
                // The first row of page 1 is selected on its own and searched, which also sets
                // go_Rank before any click handling uses it.
                if (page == 1 && i == 0)
                {
                    spr_SelectItem.gameObject.SetActive(true);
                    this.obj_Club = club;
                    this.go_Rank = go;
                    CPrint.printString("UI_FactionRank club.id = " + club.id);
                    UI_Faction.SenMsg_Search(club.id);
                }
                this.AddClick(go);
            }
            // Asks the table to lay out the new rows on its next update.
            table.repositionNow = true;
            GameTools.SetUIScrollViewScroll(scrollView, table.transform, 3);
        }

        private void OnDragFinished()
        {
            // Reacts only to a finished drag in the positive direction that reached the scroll
            // edge.
            if (this.scrollView.dir > 0 && this.scrollView.isDragFinished && this.scrollView.isToTopOrBottom)
            {
                CPrint.printError("UI_FactionRank 向下到底了");
                // A page with fewer than ten clubs is treated as the last one. Clearing the list
                // and setting isloadOver to false stops a second request until this one is shown.
                if (addClubList.Count >= 10 && isloadOver)//每页10条数据
                {

                    curPage += 1;
                    CPrint.printString("UI_FactionRank  当前页码：" + curPage);
                    addClubList.Clear();
                    isloadOver = false;
                    SendMsg_GetClubRank(curPage);
                }
            }

        }
        #endregion
        #region 响应事件 & UI事件

        /** 响应事件 **/
        protected override void OnClick(GameObject go)
        {
            CPrint.printString("UI_FactionRank OnClick() go=" + go.name + ",isSending=" + isSending);
            if (isSending)
            {
                return;
            }

            if (go == this.btn_close.gameObject)
            {
                // Closing is refused while a later page is still loading.
                if (!isloadOver)
                {
                    return;
                }
                // Closing runs through the close animation, which is given "Close" as its callback
                // name.
                this.PlayUIOpenVClose(1, "Close");
            }
            else if (go.name.Contains("ClubItem_"))
            {
                /* 点击俱乐部 **/
                Link lin = go.transform.GetComponent<Link>();
                if (lin == null)
                {
                    return;
                }
                object linkObj = lin.LinkObject;

                if (linkObj == null)
                {
                    return;
                }
                // Moves the highlight from the previous row to the clicked one.
                this.go_Rank.transform.FindChild("tm/spr_select").gameObject.SetActive(false);
                go.transform.FindChild("tm/spr_select").gameObject.SetActive(true);
                this.go_Rank = go;
                Faction club = (Faction)linkObj;


                // The highlight has already moved, but reselecting the current club sends no new
                // search.
                if (club.id == this.obj_Club.id)
                {
                    return;
                }
                this.obj_Club = club;

                CPrint.printString("clubID = " + club.id);
                UI_Faction.SenMsg_Search(club.id);
            }
           
        }
        #endregion

        #region 消息发送
        /// <summary>
        /// Sends the page request as HTTP message 146; the reply arrives in MsgResultDo.
        /// </summary>
        public static void SendMsg_GetClubRank(int page)
        {
            CPrint.printString("UI_FactionRank SendMsg_GetClubList() page=" + page);
            MsgSend_GetClubRank sendMsg = new MsgSend_GetClubRank();
            sendMsg.page = page;
            BY_LbHttpMsgReq.HttpSendMsg(146, sendMsg);
        }
        #endregion

        #region 消息解析
        /** 消息解析 **/
        public static void MsgResultDo(int msgType, byte[] pMsg)
        {
            // An empty reply returns early and leaves isloadOver as it was.
            if (pMsg == null || pMsg.Length <= 0)
            {
                CPrint.printWarning("UI_FactionRank pMsg=" + pMsg);

                return;
            }
            int offSet = 0;
            MsgResult_GetClubList result = XConvert.ToObject<MsgResult_GetClubList>(pMsg, ref offSet);
            CPrint.printString("UI_FactionRank msgType=" + msgType + ",result=" + result.result
                + ",clubCount=" + result.clubCount);
            // A nonzero result code ends the loading state and leaves the list unchanged.
            if (result.result != 0)
            {
                isloadOver = true;

                return;
            }
            // An empty page ends loading at once, since RemoveLoad will not be scheduled.
            if (result.clubCount == 0)
            {
                isloadOver = true;
            }

            // The reply is a header, then clubCount fixed-size club records, then the self-rank
            // record. Offsets are computed from these sizes and do not rely on how far ToObject
            // advanced.
            int odjSize = XConvert.GetObjectSize<MsgResult_GetClubList>(); // 对象大小

            int odjSize_ClubInfo = XConvert.GetObjectSize<MsgResult_ClubInfo>(); // 对象大小
            
            // With header size H and record size R, club k is read at H + k*R, and the self rank
            // at H + clubCount*R.
            int readIndex = odjSize;
            offSet = readIndex;
            List<Faction> lstClub = new List<Faction>();
            addClubList.Clear();
            for (int i = 0; i < result.clubCount; i++)
            {
                MsgResult_ClubInfo msgResult_ClubInfo = XConvert.ToObject<MsgResult_ClubInfo>(pMsg, ref offSet);
                msgResult_ClubInfo.Print();
                Faction club = new Faction();
                club.id = msgResult_ClubInfo.clubId;
                club.name_Club = msgResult_ClubInfo.clubName;
                club.lv = msgResult_ClubInfo.clubLv;
                club.memberCount = msgResult_ClubInfo.memberCount;
                club.todayContribution = msgResult_ClubInfo.todayContribution;
                club.num_Flag = msgResult_ClubInfo.flagNum;
                lstClub.Add(club);
                readIndex += odjSize_ClubInfo;
                offSet = readIndex;
            }

            // Replaces the shared list, even when the panel is hidden, so RemoveLoad and
            // OnDragFinished see this page.
            addClubList = lstClub;
            if (null != self && self.gameObject.activeSelf == true)
            {
                if (self.curPage != 1)
                {
                    if (result.clubCount > 0)
                    {
                        self.lab_Load.transform.parent = self.table.transform;
                        // Places the loading label below the rows loaded so far: page 2 gives y =
                        // -50 - 1*10*97 = -1020.
                        Vector3 V3 = Tools.GetVector3(365, -50 - (self.curPage - 1) * 10 * 97, 0);
                        self.lab_Load.transform.localPosition = V3;
                        self.lab_Load.gameObject.SetActive(true);
                        // Rows for later pages are built only when RemoveLoad runs two seconds
                        // later.
                        self.Invoke("RemoveLoad", 2);
                    }
                }
                else
                {
                    // Page 1 is built straight away.
                    self.InitClubList(lstClub, self.curPage);
                }
            }
            // The self rank is read and applied whether or not this panel is open, using the
            // offset just past the last club record.
            MsgResult_GetSelfRank selfRank = XConvert.ToObject<MsgResult_GetSelfRank>(pMsg, ref offSet);
            CPrint.printString("ClubRank = " + selfRank.selfRank);
            UI_Faction.clubRank = selfRank.selfRank;
            // Rank 0 shows a text label. Ranks below 10 use lab_Rank3 and the rest use lab_Rank,
            // with only one of the three labels visible.
            if (UI_Faction.clubRank == 0)
            {
                UI_Faction.self.lab_Rank2.text = TextLib.GetText("alert_532");
                UI_Faction.self.lab_Rank.gameObject.SetActive(false);
                UI_Faction.self.lab_Rank2.gameObject.SetActive(true);
                UI_Faction.self.lab_Rank3.gameObject.SetActive(false);
            }
            else if (UI_Faction.clubRank < 10)
            {
                UI_Faction.self.lab_Rank.gameObject.SetActive(false);
                UI_Faction.self.lab_Rank2.gameObject.SetActive(false);
                UI_Faction.self.lab_Rank3.gameObject.SetActive(true);
                UI_Faction.self.lab_Rank3.text = UI_Faction.clubRank.ToString();
            }
            else
            {
                UI_Faction.self.lab_Rank.gameObject.SetActive(true);
                UI_Faction.self.lab_Rank2.gameObject.SetActive(false);
                UI_Faction.self.lab_Rank3.gameObject.SetActive(false);
                UI_Faction.self.lab_Rank.text = UI_Faction.clubRank.ToString();
            }

        }

        /// <summary>
        /// Invoked by name from MsgResultDo. It does nothing while on page 1.
        /// </summary>
        public void RemoveLoad()
        {
            if (null != self && self.curPage != 1)
            {
                // Moves the loading label back under the panel before the new rows are added to
                // the table.
                this.lab_Load.transform.parent = self.transform;
                this.lab_Load.gameObject.SetActive(false);
                InitClubList(addClubList, this.curPage);
                // Loading ends only after the rows exist, which re-enables paging and closing.
                isloadOver = true;

            }
        }

      
        #endregion

        #region 服务器消息与客户端对象转化类
        /// <summary>
        /// Sequential layout keeps fields in declaration order: the lobby message header, then the
        /// requested page.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class MsgSend_GetClubRank
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int page;

            public MsgSend_GetClubRank()
            {
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        class MsgResult_GetClubList
        {
            /// <summary>
            /// A nonzero result means the request failed, and MsgResultDo stops reading.
            /// </summary>
            public int result;      // 结果
            /// <summary>
            /// Sets how many club records follow the header.
            /// </summary>
            public int clubCount;   // 当前页俱乐部的数量
            public MsgResult_GetClubList()
            {
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult_ClubInfo
        {
            public int clubId;
            [MyAttribute(64)]
            public string clubName;
            public int clubLv;
            public int memberCount;
            public int todayContribution;
            public int flagNum;

            /// <summary>
            /// Logs every field of the record as it is parsed.
            /// </summary>
            public void Print()
            {
                CPrint.printString("UI_FactionRank 俱乐部信息 clubID=" + clubId + ",clubName=" + clubName + ",clubLv=" + clubLv
                           + ",memberNum=" + memberCount + ",dayContribution=" + todayContribution
                           + ",flagNum=" + flagNum );

            }
        }

        [StructLayout(LayoutKind.Sequential)]
        class MsgResult_GetSelfRank
        {
            /// <summary>
            /// Read from after the last club record; 0 means the player's club has no rank.
            /// </summary>
            public int selfRank;      // 自身排名
            public MsgResult_GetSelfRank()
            {
            }
        }
        #endregion
    }
}
