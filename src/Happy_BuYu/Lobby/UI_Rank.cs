/*
 * Shows a paged leaderboard panel with four top tabs, where the static select picks which of three
 * cached static lists is shown. Opening resets to tab 0 and, after a 0.3 s delay, either draws the
 * cached list or asks the server for page 1; dragging past the bottom asks for more pages. SendMsg
 * stores the request code in the static act and drops new sends until HandleInfoRes clears it.
 * HandleInfoRes parses the binary reply and either replaces the list (page 1) or appends to it.
 * Rows are pooled in oList, reused across tabs and pages, and placed by index at rowH spacing;
 * static state outlives each panel instance.
 */
using Happy_BuYu.UITool;
using PokerCommon.Model.Msg;
using PokerUtil;
using Sdk;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
    public class UI_Rank : BY_BasePanel
    {
        private const string TAG = "UI_Rank ";

        /// <summary>
        /// Set in Awake and cleared in DestroyUI; the static SendMsg and HandleInfoRes reach the
        /// live panel through it.
        /// </summary>
        public new static UI_Rank self;

        public UIButton btn_close;
        public UIButton btn_1;
        public UIButton btn_2;
        public UIButton btn_3;
        public UIButton btn_4;
        public UISprite spr_Clone;
        public UIScrollView listView;
        public UITable table;
        Transform tm_table;
        public UILabel lab_Load;

        private static int sendPage;

        /// <summary>
        /// Filled in ShowUI; index i is the tab whose index becomes select when clicked.
        /// </summary>
        UIButton[] topBtnArr = new UIButton[4];  //顶部按钮数组

        /// <summary>
        /// The four sprite-name arrays are indexed by tab; RefreshTopButton uses the Select pair
        /// for the tab equal to select and the NoSelect pair for the rest.
        /// </summary>
        string[] btnSelectBgArr = new string[] { "by_lobby_task_yq1_", "by_lobby_task_yq2_", "by_lobby_task_yq1_", "by_lobby_task_yq1_" };   //按下后的按钮图片
        string[] btnNoSelectBgArr = new string[] { "by_lobby_task_yq1", "by_lobby_task_yq2", "by_lobby_task_yq1", "by_lobby_task_yq1" };   //没按下的按钮图片
        string[] btnSelectFontArr = new string[] {   //按钮字体
		"by_phb_jp","by_phb_jpb","by_phb_pzb","by_lobby_task_yq4_title1"
	    };
        string[] btnNoSelectFontArr = new string[] {   //按钮字体
		"by_phb_jp_l","by_phb_jpb_l","by_phb_pzb_l","by_lobby_task_yq4_title2"
	    };

        /// <summary>
        /// Pool of rows cloned from spr_Clone; row i always reuses oList[i], and rows past the
        /// shown data are hidden, never destroyed.
        /// </summary>
        List<GameObject> oList = new List<GameObject>();


        #region 排行榜信息内部类
        /// <summary>
        /// 排行榜信息内部类
        /// </summary>
        public class Ranking
        {
            /// <summary>
            /// 排行名次
            /// </summary>
            public int rankNum;
            /// <summary>
            /// 金币
            /// </summary>
            public int money;
            /// <summary>
            /// 经验
            /// </summary>
            public int lv;
            /// <summary>
            /// 姓名和性别
            /// </summary>
            [MyAttribute(50)]
            public String nameAndSexAndVip;
            /// <summary>
            /// 头像
            /// </summary>
            [MyAttribute(150)]
            public String headUrl;
        }
        #endregion


        /// <summary>
        /// Shared index into topBtnArr, the sprite arrays, actArr and GetRankList.
        /// </summary>
        static int select = 0;   //当前选择
        static int act = 0;   //当前请求协议
        /// <summary>
        /// Request codes per list, filled in ShowUI; index matches select.
        /// </summary>
        static int[] actArr = new int[3];   //存储协议数组

        // 排行榜的三个排行列表：金币，经验，座位数
        static List<Ranking> rankGoldList = new List<Ranking>();
        /// <summary>
        /// These lists persist between openings, so SendAndUpdateRankList shows a non-empty list
        /// without asking the server again.
        /// </summary>
        static List<Ranking> rankExpList = new List<Ranking>();
        static List<Ranking> rankSeatList = new List<Ranking>();

        /// <summary>
        /// False from a drag-triggered request until its reply; while false, closing and tab
        /// switching are ignored.
        /// </summary>
        private static bool isloadOver = true;   //上拉加载是否结束
        /// <summary>
        /// Count of 10-row pages loaded; OnDragFinished stops paging once it reaches 5.
        /// </summary>
        private static int curPage = 1;    //当前页数
        /// <summary>
        /// Used both for row y positions and for scroll targets, so both stay aligned.
        /// </summary>
        private static int rowH = 112;        //单行高度
        /// <summary>
        /// Row count of the latest extra page; RemoveLoad passes it to RefreshList as the start
        /// index.
        /// </summary>
        private static int addCount = 0;   //加载的增量

        public override void Awake()
        {
            UI_Rank.self = this;
            base.Awake();
            // Releasing a drag is what triggers loading the next page.
            this.listView.onDragFinished = new UIScrollView.OnDragFinished(this.OnDragFinished);
        }

        public override void HideUI()
        {
            base.HideUI();
            // HandleInfoRes and RemoveLoad test activeSelf, which this deactivation makes false.
            base.gameObject.SetActive(false);
        }

        public static void HideUI_obj()
        {
            if (UI_Rank.self != null)
            {
                UI_Rank.self.HideUI();
            }
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            // HandleInfoRes checks self for null before touching the panel.
            UI_Rank.self = null;
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);

            Sdk.Tools.SetUICloseBtnBoxCollider(btn_close);

            select = 0;  //重置为金币

            // Codes are sent as a byte by SendMsg, so each must fit in 0–255.
            actArr[0] = 69;
            actArr[1] = 194;
            actArr[2] = 193;

            // Must be filled before RefreshTopButton, which reads every entry.
            topBtnArr[0] = btn_1;
            topBtnArr[1] = btn_2;
            topBtnArr[2] = btn_3;
            topBtnArr[3] = btn_4;
            RefreshTopButton();

            // Cached here because RefreshList parents newly cloned rows under it.
            tm_table = this.table.transform;

            PlayUIOpenVClose(0);

            // Invoke finds the target by name, so renaming ShowUI_Delay silently stops the first
            // load.
            base.Invoke("ShowUI_Delay", 0.3f);
        }

        void ShowUI_Delay()
        {
            SendAndUpdateRankList();
        }


        /// <summary>
        /// 发送并更新榜单信息
        /// select `0排行榜列表信息 1经验排行榜列表信息 2棋牌达人列表信息
        /// </summary>
        void SendAndUpdateRankList()
        {
            List<Ranking> tempList = GetRankList(select);
            // Ceiling of count/10: 23 rows gives 3, 20 gives 2, 0 gives 0; an empty list then goes
            // through SendMsg, which sets curPage to 1.
            curPage = tempList.Count % 10 == 0 ? tempList.Count / 10 : tempList.Count / 10 + 1; //防止页面为空时 页码设为1

            if (tempList.Count <= 0)
            {
                // Nothing cached: request page 1 and let HandleInfoRes draw it.
                SendMsg(select, 1);
            }
            else
            {
                // Hides every pooled row so leftovers from a longer tab don't show; RefreshList
                // reactivates the rows it fills.
                for (int i = 0; i < oList.Count; i++)
                {
                    oList[i].SetActive(false);
                }

                // Same top scroll position HandleInfoRes uses after page 1.
                Vector3 vector = new Vector3(5, -12, 0);
                SpringPanel.Begin(listView.gameObject, vector, 100);
                // Draws the first 10 rows now and the rest 0.05 s later via RefreshList_invoke;
                // CancelInvoke drops a pending call from an earlier tab switch so it can't run
                // twice.
                RefreshList(0, 10);
                base.CancelInvoke("RefreshList_invoke");
                base.Invoke("RefreshList_invoke", 0.05f);
                this.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 设置数据列表值
        /// </summary>
        /// <param name="select"></param>
        /// <param name="list"></param>
        void SetRankList(int select, List<Ranking> list)
        {
            // Indexes other than 0–2 are ignored and nothing is stored.
            if (select == 0)
            {
                rankGoldList = list;
            }
            else if (select == 1) //经验
            {
                rankExpList = list;
            }
            else if (select == 2)  //达人
            {
                rankSeatList = list;
            }
        }

        /// <summary>
        /// 获得数据列表值
        /// </summary>
        /// <param name="select"></param>
        /// <returns></returns>
        static List<Ranking> GetRankList(int select)
        {
            if (select == 0)
            {
                return rankGoldList;
            }
            else if (select == 1) //经验
            {
                return rankExpList;
            }
            else if (select == 2)  //达人
            {
                return rankSeatList;
            }

            // Any other index gets a new empty list that is not cached, so rows added to it are
            // not kept.
            return new List<Ranking>();
        }


        /// <summary>
        /// 拖动滚动窗口的时候,调用该事件处理函数
        /// </summary>
        private void OnDragFinished()
        {
            // Loads more only when the drag went up past the bottom edge and no load or request is
            // pending, as SendMsg drops a send while act is set. curPage < 5 caps loading at 5
            // pages, which is 50 rows at 10 per page.
            if (listView.dir > 0 && listView.isDragFinished && listView.isToTopOrBottom && isloadOver && act == 0 && curPage < 5)
            {
                // SendMsg writes the same page into curPage again.
                curPage++;
                CPrint.printString("UI_Rank  当前页码：" + curPage);
                isloadOver = false;
                SendMsg(select, curPage);
            }
        }


        /// <summary>
        /// 刷新顶部按钮状态
        /// </summary>
        void RefreshTopButton()
        {
            for (int i = 0; i < topBtnArr.Length; i++)
            {
                // Each button needs children named spr_bg and spr_font for these lookups.
                UISprite bg = topBtnArr[i].transform.FindChild("spr_bg").GetComponent<UISprite>();
                UISprite font = topBtnArr[i].transform.FindChild("spr_font").GetComponent<UISprite>();

                if (select == i)
                {
                    GameTools.SetPicUISprite(bg, btnSelectBgArr[i]);
                    GameTools.SetPicUISprite(font, btnSelectFontArr[i], true);
                }
                else
                {
                    GameTools.SetPicUISprite(bg, btnNoSelectBgArr[i]);
                    GameTools.SetPicUISprite(font, btnNoSelectFontArr[i], true);
                }

                // Resizes the title sprite to its new image's native size, since selected and
                // unselected images differ.
                font.MakePixelPerfect();
            }
        }

        void RefreshList_invoke()
        {
            RefreshList(10);
        }

        /// <summary>
        /// 刷新排行榜列表
        /// </summary>
        void RefreshList(int startCount = 0, int showCount = -1)
        {
            List<Ranking> tempList = GetRankList(select);

            int len = tempList.Count;

            // Caps the end index: with 23 rows, (0,10) draws 0–9, and (10,-1) draws 10–22 because
            // a non-positive showCount means no cap.
            if (showCount > 0 && len > startCount + showCount)
            {
                len = startCount + showCount;
            }

            for (int i = startCount; i < len; i++)
            {
                Ranking incident = tempList[i];

                Transform chat_Frame = null;

                // Reuses the pooled row at this index, cloning a new one only past the pool's end.
                if (i < oList.Count)
                {
                    chat_Frame = oList[i].transform;
                }
                else
                {
                    GameObject go;
                    go = Tools.Instantiate(spr_Clone.gameObject, tm_table, Vector3.zero, Vector3.one);
                    chat_Frame = go.transform;
                    oList.Add(go);
                }

                // Position comes from the index alone, e.g. i = 3 gives y = -336, so rows can be
                // drawn in any order.
                Vector3 vector = new Vector3(chat_Frame.localPosition.x, -rowH * i, chat_Frame.localPosition.z);

                chat_Frame.localPosition = vector;

                chat_Frame.gameObject.SetActive(true);

                UISprite spr_tag = chat_Frame.FindChild("tm/spr_tag").GetComponent<UISprite>();
                UILabel lab_rank = chat_Frame.FindChild("tm/spr_tag/lab_rank").GetComponent<UILabel>();
                spr_tag.enabled = true;
                // The first three ranks get medal sprites; lower ranks hide the sprite and show
                // the number label, which is its child.
                if (i == 0)
                {
                    GameTools.SetPicUISprite(spr_tag, "by_level_rank_1st", true);
                }
                else if (i == 1)
                {
                    GameTools.SetPicUISprite(spr_tag, "by_level_rank_2nd", true);
                }
                else if (i == 2)
                {
                    GameTools.SetPicUISprite(spr_tag, "by_level_rank_3rd", true);
                }
                else
                {
                    lab_rank.gameObject.SetActive(true);
                    spr_tag.enabled = false;
                }

                //排名
                lab_rank.text = (i + 1).ToString();

                UITexture head_tex = chat_Frame.FindChild("tm/head_sprBg/head_tex").GetComponent<UITexture>();
                //设置头像
                FriendManage.DownloadFriendHead(incident.headUrl, null, head_tex, null, true);

                GameObject sprVIP = chat_Frame.FindChild("tm/head_sprBg/spr_vip").gameObject;
                UILabel vipNum = chat_Frame.FindChild("tm/head_sprBg/spr_vip/lab_vip").GetComponent<UILabel>();
                UILabel lab_Name = chat_Frame.FindChild("tm/lab_Name").GetComponent<UILabel>();

                // The string is "name,sex,vip,strength", built by HandleInfoRes appending to the
                // name; fields are checked by count because its parsing can stop early.
                string[] nameAndSexAndVip = Tools.splitStr(incident.nameAndSexAndVip, ",");
                if (nameAndSexAndVip != null)
                {
                    lab_Name.text = nameAndSexAndVip[0];

                    if (nameAndSexAndVip.Length > 1)
                    {
                        UISprite spr_sex = chat_Frame.FindChild("tm/spr_sex").GetComponent<UISprite>();
                        // Sex 0 picks the male sprite; any other value picks female.
                        GameTools.SetPicUISprite(spr_sex,
                            int.Parse(nameAndSexAndVip[1]) == 0
                            ? "by_lobby_rank_male"
                            : "by_lobby_rank_female", true);
                    }

                    if (nameAndSexAndVip.Length > 2)
                    {
                        // VIP "0" hides the badge; otherwise the badge shows the level text.
                        if (nameAndSexAndVip[2].Equals("0"))
                        {
                            sprVIP.SetActive(false);
                        }
                        else
                        {
                            sprVIP.SetActive(true);
                            vipNum.text = nameAndSexAndVip[2];
                        }
                    }
                }

                GameTools.SetLabText_LimitW(lab_Name, 144, 128);

                UISprite spr_showIcon = chat_Frame.FindChild("tm/spr_showIcon").GetComponent<UISprite>();
                UILabel lab_showNum = chat_Frame.FindChild("tm/lab_showNum").GetComponent<UILabel>();
                // The money value is shown on every tab; only the icon beside it changes.
                lab_showNum.text = Tools.TranslateValueToStr02(incident.money);

                GameObject seat = chat_Frame.FindChild("tm/spr_seat").gameObject;

                // The value label sits at x 245 next to the icon, or at 273 on tab 2 where the
                // seat sprite replaces the icon.
                Vector3 v = new Vector3(0, lab_showNum.transform.localPosition.y, lab_showNum.transform.localPosition.z);
                v.x = 245f;
                if (select == 0)
                {
                    GameTools.SetPicUISprite(spr_showIcon, "by_mail_yj_coin", true);
                    seat.gameObject.SetActive(false);
                    spr_showIcon.gameObject.SetActive(true);
                }
                else if (select == 1)
                {
                    GameTools.SetPicUISprite(spr_showIcon, "by_phb_exp", true);
                    seat.gameObject.SetActive(false);
                    spr_showIcon.gameObject.SetActive(true);
                }
                else if (select == 2)
                {
                    seat.gameObject.SetActive(true);
                    spr_showIcon.gameObject.SetActive(false);
                    v.x = 273f;
                }
                lab_showNum.transform.localPosition = v;

                UILabel lab_lv = chat_Frame.FindChild("tm/spr_lv/lab_lv").GetComponent<UILabel>();
                // lv is shown unchanged on every tab.
                lab_lv.text = incident.lv.ToString();
            }
        }

        protected override void OnClick(GameObject go)
        {
            CPrint.printString("UI_Rank OnClick() go=" + go.name);
            if (go == btn_close.gameObject)
            {
                // Closing waits for a pending page load to finish.
                if (!isloadOver) return;
                PlayUIOpenVClose(1, "Close");
                return;
            }

            // Tab switches are ignored during a load or an open request, since act, curPage and
            // the lists are shared.
            if (!isloadOver || act > 0) return;

            for (int i = 0; i < topBtnArr.Length; i++)
            {
                if (go == topBtnArr[i].gameObject)
                {
                    // Clicking the current tab does nothing.
                    if (select == i)
                    {
                        return;
                    }
                    select = i;
                    RefreshTopButton();

                    SendAndUpdateRankList();  //更新列表数据
                    return;
                }
            }


        }

        /// <summary>
        /// Its name is passed to PlayUIOpenVClose by OnClick, so renaming it breaks closing.
        /// </summary>
        void Close()
        {
            this.HideUI();
            // Resets the flag so a reopened panel can page again.
            isloadOver = true;
        }


        /// <summary>
        /// Called by HandleInfoRes after an extra page arrives while the panel is active; page 1 is
        /// skipped.
        /// </summary>
        public void RemoveLoad()
        {
            if (curPage != 1)
            {
                this.lab_Load.gameObject.SetActive(false);
                // An empty page scrolls back so the current last row ends the view; otherwise the
                // new rows are drawn and scrolled into view.
                if (addCount <= 0)
                {
                    this.UpdateListToEnd(0);
                }
                else
                {
                    this.RefreshList(addCount);
                    GameTools.SetUIScrollViewScroll(this.listView, this.table.transform, 3);
                    isloadOver = true;
                }
            }
        }


        #region 获取信息和界面赋值部分
        public static void SendMsg(int select, int page)
        {
            CPrint.printString("UI_Rank SendMsg --- select =" + select + ",page=" + page + ",act=" + act);
            // A non-zero act means a request is still outstanding, so new sends are dropped. It is
            // set back to 0 when any reply arrives.
            if (act > 0) return;
            curPage = page;
            // For later pages the loading label goes under the table just below the last row: 10
            // rows gives y = -1100; UpdateListToEnd then scrolls it into view.
            if (curPage != 1)
            {
                UI_Rank.self.lab_Load.transform.parent = UI_Rank.self.table.transform;
                List<Ranking> tempList = GetRankList(select);
                Vector3 v = Tools.GetVector3(0, -rowH * tempList.Count + 20, 0);
                UI_Rank.self.lab_Load.transform.localPosition = v;
                UI_Rank.self.lab_Load.gameObject.SetActive(true);
                UI_Rank.self.UpdateListToEnd();
            }
            sendRank dta = new sendRank();
            dta.page = page;
            sendPage = page;
            // Setting act is what blocks further sends until HandleInfoRes resets it.
            act = actArr[select];
            BY_LbHttpMsgReq.HttpSendMsg((byte)act, dta);
        }
        public void UpdateListToEnd(int add = 1)
        {
            List<Ranking> tempList = GetRankList(select);
            int y = 25;
            int c = tempList.Count + add;
            // Scroll target from c = rows + add: 10 rows with add 1 gives (11 - 5) * 112 + 60 =
            // 732.
            y = (c - 5) * rowH + 25 + 35;

            Vector3 vector = new Vector3(5, y, 0);
            SpringPanel.Begin(listView.gameObject, vector, 100);
        }
        /// <summary>
        /// 排行榜回包处理
        /// </summary>
        /// <param name="pMsg"></param>
        public static void HandleInfoRes(byte[] pMsg)   //排行榜回包
        {
            // Cleared first so any reply, failed or empty, unblocks paging and tab switching.
            isloadOver = true;
            act = 0;

            List<Ranking> tempList = GetRankList(select);
            // Page 1 builds a new list that replaces the cache only via SetRankList; later pages
            // append straight into the cached list object.
            if (curPage <= 1)
            {
                tempList = new List<Ranking>();
            }

            CPrint.printString("pMsg.Length=" + pMsg.Length);
            if (pMsg != null && pMsg.Length > 0)
            {
                int pos = 0;
                // Reply layout: a Msg_result header, mCount fixed-size Ranking records, mCount sex
                // bytes, then per row a vip byte and an int strength.
                Msg_result res = XConvert.ToObject<Msg_result>(pMsg, ref pos);
                CPrint.printString("iResult=" + res.iResult);
                CPrint.printString("mCount=" + res.mCount);
                if (res.iResult == 0)
                {
                    int RankingSize = XConvert.GetObjectSize<Ranking>();
                    int msgSize = XConvert.GetObjectSize<Msg_result>();
                    // Each record is read from header size + i * record size, not from where
                    // ToObject stopped.
                    int tempPos = msgSize;
                    pos = tempPos;

                    int beginPos = tempList.Count;
                    for (int i = 0; i < res.mCount; i++)
                    {
                        Ranking o = XConvert.ToObject<Ranking>(pMsg, ref pos);
                        tempList.Add(o);
                        tempPos += RankingSize;
                        pos = tempPos;
                    }
                    try
                    {
                        DataInputStream iBuf = new DataInputStream(pMsg, pos);
                        // Counts only rows added by this reply, so appended fields never go to
                        // older rows.
                        int sexVipLen = tempList.Count - beginPos;
                        for (int i = 0; i < sexVipLen; i++)
                        {
                            byte sex = iBuf.ReadByte();

                            tempList[beginPos + i].nameAndSexAndVip = tempList[beginPos + i].nameAndSexAndVip + "," + sex;
                        }
                        for (int i = 0; i < sexVipLen; i++)
                        {
                            byte vip = iBuf.ReadByte();

                            tempList[beginPos + i].nameAndSexAndVip = tempList[beginPos + i].nameAndSexAndVip + "," + vip;

                            int strength = iBuf.ReadInt();

                            tempList[beginPos + i].nameAndSexAndVip = tempList[beginPos + i].nameAndSexAndVip + "," + strength;
                        }
                    }
                    catch (Exception e)
                    {
                        // If the tail is short, rows keep fewer comma fields, which RefreshList
                        // tolerates by checking the length.
                        CPrint.printError(e.StackTrace);
                    }

                    if (UI_Rank.self != null)
                    {
                        if (curPage != 1)
                        {
                            // The panel is updated only if it is showing; otherwise the rows wait
                            // in the list.
                            addCount = res.mCount;
                            if (UI_Rank.self.gameObject.activeSelf)
                            {
                                UI_Rank.self.RemoveLoad();
                            }
                        }
                        else
                        {
                            // Page 1: store the new list, hide all pooled rows, draw everything
                            // and scroll to the top.
                            UI_Rank.self.SetRankList(select, tempList);
                            for (int i = 0; i < UI_Rank.self.oList.Count; i++)
                            {
                                UI_Rank.self.oList[i].SetActive(false);
                            }
                            UI_Rank.self.RefreshList();
                            Vector3 vector = new Vector3(5, -12, 0);
                            SpringPanel.Begin(UI_Rank.self.listView.gameObject, vector, 100);
                        }
                        if (!UI_Rank.self.gameObject.activeSelf)
                        {
                            // A successful reply shows the panel even if it was hidden.
                            UI_Rank.self.gameObject.SetActive(true);
                        }
                    }
                    act = 0;
                }
            }
        }

        #endregion


        #region 结构体
        /// <summary>
        /// 协议-请求榜单
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class sendRank
        {
            /// <summary>
            /// Sequential layout keeps the header before the page number when serialized.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int page;       //页码
        }

        /// <summary>
        /// 协议-榜单信息返回
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class Msg_result
        {
            /// <summary>
            /// iResult 0 means success; mCount is the number of Ranking records that follow.
            /// </summary>
            public int iResult;
            public int mCount;
        }
        #endregion

    }
}
