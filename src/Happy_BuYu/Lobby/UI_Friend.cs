/*
 * Drives the lobby friend panel, whose five tabs (sub_type 1 to 5) share one scrolling table of
 * rows bound to BYGameFriend entries. A tab click or ShowUI sends a paged HTTP request, and the
 * static HandleInfoRes decodes the binary reply into a FriendManage list. It then points
 * friendlist at that list and calls InitFriendList on the live instance held in self. Rows are
 * parked under three hidden pool parents and reused rather than destroyed. Scrolling to the bottom
 * fetches or draws the next ten rows. Gift, invite and friend-id records live in static lists
 * mirrored to local storage through FriendManage.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using PokerUtil;
using PokerCommon.Util;
using PokerCommon.Model.Msg;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Almost all state is static, so it outlives a hidden panel until ShowUI or Close resets it.
    /// Awake stores the current instance in self, and the static send and reply methods reach the
    /// table, the labels and the counters only through that reference.
    /// </summary>
    public class UI_Friend : BY_BasePanel
    {
        /// <summary>
        /// Tab numbers, stored as int in sub_type; lefBtnArr index is the value minus one, so
        /// type_black (3) is lefBtnArr[2] and type_near (5) is lefBtnArr[4]. Every switch on the
        /// current tab in this class compares against these values.
        /// </summary>
        private enum subType
        {
            type_Weixin=1,
            type_game=2,
            type_black=3,
            type_apply=4,
            type_near=5
        }

        /// <summary>
        /// Currently shown tab, 1 to 5. It is static because HandleInfoRes routes each reply by it,
        /// and it is reset to 1 by Close and ShowUI.
        /// </summary>
        public static int sub_type=1;

        /// <summary>
        /// Set by SendMsg_GiveMoney; cleared by openSending ten seconds later, by InitFriendList
        /// and by the gift reply. While it is set, OnClick drops every click, the close button
        /// included.
        /// </summary>
        public static bool isSending = false;//是否发送过请求，防止发送太频繁

        //好友列表
        public static List<BYGameFriend> friendlist = new List<BYGameFriend>();

        /// <summary>
        /// Filled in ShowUI, not Awake, so OnClick and RefreshlefBtn must not run before the panel
        /// has been shown once. Entry i is the button for tab i+1.
        /// </summary>
        private UIButton[] lefBtnArr = new UIButton[5];


        /// <summary>
        /// Row layout in table-local units: row i sits at x=308, y=-(53 + i*103), so row 0 is at
        /// -53 and row 10 at -1083.
        /// </summary>
        private float start_y = 53f;
        private float start_x = 308f;
        private float dis_y = 103f;
        /// <summary>
        /// With loadTime pages already drawn, InitFriendList draws indices loadTime*10 up to
        /// loadTime*10+9. The delete and apply reply handlers use the same product as the first
        /// local index of the current page.
        /// </summary>
        private int  loadCount = 10;//每页加载数量
        /// <summary>
        /// Reset to 0 on every tab switch and in ShowUI; OnDragFinished increments it before the
        /// next page is requested or drawn.
        /// </summary>
        private static int loadTime = 0;//记录加载次数

        /// <summary>
        /// Base offset of the spring scroll after a later page is drawn; see the end of
        /// InitFriendList.
        /// </summary>
        private float y_scroll = 180;//scrollview的y坐标
        /// <summary>
        /// It is false from the moment OnDragFinished shows the loading label until InitFriendList
        /// finishes. While false, a second drag cannot start another page.
        /// </summary>
        public bool isLoadOver = true;//加载列表中的人物是否完成
        private bool isOverList = true;//防止列表还没加载完成，点击其他页签加载列表错乱

        /// <summary>
        /// Nearby players from the last Akt_Nearly reply, minus anyone already in friendIDArr. On
        /// the nearby tab friendlist refers to this very list, which is why RefreshlefBtn skips its
        /// clear there.
        /// </summary>
        public static List<BYGameFriend> nearlyList = new List<BYGameFriend>();

        /// <summary>
        /// numBefor and countRefresh form a cursor over FriendManage.arr_NearbyPerson for the
        /// batches of at most nine openIds sent per nearby request. numBefor is the next start
        /// index, and countRefresh is the number of batches sent since the cursor last wrapped to
        /// zero.
        /// </summary>
        private static int numBefor = 0;
        private static int countRefresh = 0;

        private static int index_bef = 1;//记录加载上一次的页签

        public UIButton btn_close;
        public UIButton btn_1_weixin;
        public UIButton btn_2_game;
        public UIButton btn_3_black;
        public UIButton btn_4_apply;
        public UIButton btn_5_nearly;
        public UIButton btn_addfriend;
        public UIButton btn_change;

        public UIScrollView listView;
        public UITable table;

        public UISprite spr_Apply;
        public UISprite spr_Black;
        public UISprite spr_Friend;

        public UIToggle tog_position;
        public UIToggle tog_man;
        public UIToggle tog_recemassage;
        public UIToggle tog_woman;

        public UILabel lab_Clone;

        public UIPanel panel_Remove;
        public UIButton btn_delete;
        public UIButton btn_lahei;
        public UIButton btn_SCclose;
        public UILabel lab_Tishi;

        public UIButton btn_send;
        public UIButton btn_cancle;
        public UILabel lab_msg;

        public UIButton btn_mask;
        public UISprite spr_topfont;

        /// <summary>
        /// These hidden parents act as row pools. tab_friend holds rows for tabs 1 and 2, tab_apply
        /// holds application rows, and tab_apply1 holds blacklist and nearby rows. Rows move back
        /// here by name and are taken out again with GetChild(0).
        /// </summary>
        private GameObject tab_friend;
        private GameObject tab_apply;
        private GameObject tab_apply1;

        private const string TAG = "UI_Friend ";
        private const string pfbName = "UI_Friend";//名字必须和预设一致,大小写也是

        /// <summary>
        /// Live panel instance, set in Awake and cleared in DestroyUI. The static reply handlers
        /// reach the table, labels and counters through it.
        /// </summary>
        public static UI_Friend self;

        /// <summary>
        /// isHaveCount treats five entries as the cap, and OnClick refuses a sixth gift and any
        /// repeat gift to an id already listed.
        /// </summary>
        private static List<int> GiveIdArr = new List<int>();//存储已经赠送的账号ID
        /// <summary>
        /// Target of the last row action. It is set before each request because the reply payloads
        /// for delete, blacklist, add, apply, invite and present carry no friend. A second action
        /// before a reply arrives overwrites it, and the reply then acts on the newer friend.
        /// </summary>
        public static BYGameFriend friendHandle;
        /// <summary>
        /// Filled from the Akt_PresentList reply and extended when an add or an accepted
        /// application succeeds. isHaveWeixinFriend and the nearby reply filter search it.
        /// </summary>
        private static List<int> friendIDArr = new List<int>();//存储好友ID

        /// <summary>
        /// 1 after Agree and 2 after Refuse. The Akt_ApplyAddFriend reply reads it to decide
        /// whether the applicant also joins the game friend list.
        /// </summary>
        private static int applyHandle = 1;//默认是同意请求

        /// <summary>
        /// Holds the loading label while it is parented into the table; DeleLoadClone hides it and
        /// moves it back under the panel.
        /// </summary>
        private static GameObject labObj = null;
        /// <summary>
        /// Comma-joined text form of GiveIdArr, as last loaded, received or saved. SetGiveInfo
        /// appends ",id"; since C# concatenation treats null as empty, a null start becomes ",id".
        /// </summary>
        private static string userIDArr = null;

        /// <summary>
        /// Comma-joined openIds of the current nearby batch, with no trailing comma; for example,
        /// three players give "a,b,c".
        /// </summary>
        private static string openIDStr = string.Empty;

        private int blackCount;//黑名单总人数
        /// <summary>
        /// listCount is the server's total for the current list, taken from totleCount or count in
        /// replies and decremented on local removals. OnDragFinished compares it with the rows
        /// drawn to decide whether another page exists.
        /// </summary>
        public int listCount;//列表中人数
        /// <summary>
        /// Counts ShowUI calls on the LINE and IOS_BY platforms. The alert_607 notice shows only
        /// when it reaches 1, until Clear sets it back to 0.
        /// </summary>
        public static int showTime = 0;

        /// <summary>
        /// Placeholder head copied from the spr_Friend template in ShowUI. It is put on every row
        /// before the download starts, so a reused row never keeps the previous person's head.
        /// </summary>
        private Texture default_Texture;

        private static bool isFromSend = false;//是否从赠送界面进入
        private static bool isFromJinbi = false;//是否从金币赠送处发送的
        /// <summary>
        /// The row button whose reply is pending. The present reply swaps its background sprite,
        /// and OnClickBtnOK hides it once an invite is confirmed.
        /// </summary>
        private static GameObject go_Btn = null;

        /// <summary>
        /// Each entry has the form "openId,time". ShowUI clears the list, and LoadLocalInviteInfo
        /// restores it from storage, where the entries are joined by '|'.
        /// </summary>
        public static List<string> INvitedIdArr = new List<string>();//已经邀请的玩家账号ID

        /// <summary>
        /// Page number of the last paged request. Despite its name it is shared by every tab: it is
        /// reset to 1 on a tab rebuild and incremented in DeleLoadClone before the next page is
        /// requested.
        /// </summary>
        private static int page_black = 1;
        /// <summary>
        /// friendType of the last SendMsg_GetFriendList call. The page reply reads it back to
        /// decide whether page 1 of game friends replaces the old list.
        /// </summary>
        private static int searchType = -1;

        /// <summary>
        /// Runs once per instance. It registers self, finds the pool parents and sets the fixed
        /// sprites and texts; the tab button array is left for ShowUI.
        /// </summary>
        public override void Awake()
        {
            self = this;
            base.Awake();

            // The three pool parents must be siblings of btn_1_weixin. If one is missing,
            // FindChild returns null and the .gameObject access throws.
            tab_friend = btn_1_weixin.transform.parent.FindChild("tab_friend").gameObject;
            tab_apply = btn_1_weixin.transform.parent.FindChild("tab_apply").gameObject;
            tab_apply1 = btn_1_weixin.transform.parent.FindChild("tab_apply1").gameObject;

            tog_position.transform.FindChild("lab_font").GetComponent<UILabel>().text = TextLib.GetText("alert_475");
            // Paging is driven only from this drag-finished callback; nothing else raises
            // loadTime.
            listView.onDragFinished = OnDragFinished;
            GameTools.SetPicUISprite(btn_2_game.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_hy_yq_yx1", true);
            GameTools.SetPicUISprite(btn_3_black.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_hy_yq_hmd", true);
            GameTools.SetPicUISprite(btn_4_apply.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_hy_yq_sq1", true);
            GameTools.SetPicUISprite(btn_5_nearly.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_hy_yq_fj1", true);
            GameTools.SetPicUISprite(spr_topfont, "by_hy_title", true);
            GameTools.SetPicUISprite(btn_change.transform.FindChild("Background").GetComponent<UISprite>(), "by_hy_fjdr_btn", true);
            GameTools.SetPicUISprite(btn_delete.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_hy_hy_btn_del", true);
            GameTools.SetPicUISprite(btn_lahei.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_hy_hy_btn_hmd", true);
            GameTools.SetPicUISprite(btn_cancle.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_hy_btn_xcb", true);
            GameTools.SetPicUISprite(btn_send.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_hy_btn_fs", true);
            //接受申请按钮
            GameTools.SetPicUISprite(spr_Apply.transform.FindChild("btn_Refuse/Background").GetComponent<UISprite>(), "by_hy_sqlb_btn_no", true);
            GameTools.SetPicUISprite(spr_Apply.transform.FindChild("btn_Agree/Background").GetComponent<UISprite>(), "by_hy_sqlb_btn_yes", true);
            //刷新定位按钮
            GameTools.SetPicUISprite(btn_change.transform.FindChild("Background").GetComponent<UISprite>(), "by_hy_fjdr_btn", true);
            btn_addfriend.transform.FindChild("lab_font").GetComponent<UILabel>().text = TextLib.GetText("button_text_008");
        }

        public override void Start()
        {
            base.Start();
        }

        void CallBack(string str, byte[] data)
        {
            CPrint.printString(TAG + "data=" + data.Length);
            CPrint.printString(TAG + "str=" + str);
        }

        /// <summary>
        /// Each click first schedules openSending in ten seconds, so a stuck isSending is released
        /// even when no reply ever arrives. Repeated clicks therefore queue repeated releases.
        /// </summary>
        protected override void OnClick(GameObject go)
        {
            CPrint.printString(TAG + "OnClick() go=" + go.name + ",isSending=" + isSending);
            Invoke("openSending", 10f);
            if (isSending)
            {
                return;
            }

            if (go == btn_close.gameObject)
            {
                PlayUIOpenVClose(1, "Close");
                return;
            }

            // Tab buttons: clicking the tab already shown does nothing. Otherwise paging restarts
            // and RefreshlefBtn clears the rows and sends the first request, except for the nearby
            // tab. SetGetListSendMsg runs after it in every case.
            index_bef = sub_type;
            for (int i = 0; i < lefBtnArr.Length; i++)
            {
                if (go == lefBtnArr[i].gameObject)
                {
                    if (sub_type == i + 1)
                    {
                        return;
                    }

                    sub_type = i + 1;
                    loadTime = 0;

                    isOverList = false;

                    // The nearby tab is built later, from CheckBack, once the location callback
                    // has arrived.
                    if (sub_type != (int)subType.type_near)
                    {
                        RefreshlefBtn();
                    }
                   
                    SetGetListSendMsg();

                    return;
                }
            }

            if (go == btn_addfriend.gameObject)
            {
                UIManager.OpenUI("171", null);
            }
            else if (go == tog_man.gameObject || go == tog_woman.gameObject || go == tog_position.gameObject)
            {
                // The gender toggles are kept mutually exclusive: switching one on switches the
                // other off, and then the tab is rebuilt. On the nearby tab, RefreshlefBtn reaches
                // InitFriendList, which filters the list by sex.
                if (go == tog_woman.gameObject)
                {
                    if (tog_woman.value == true && tog_man.value == true)
                    {
                        tog_man.value = false;
                    }
                    RefreshlefBtn();
                }
                else if (go == tog_man.gameObject)
                {
                    if (tog_man.value == true && tog_woman.value == true)
                    {
                        tog_woman.value = false;
                    }
                    RefreshlefBtn();
                }
                else if (go == tog_position.gameObject)
                {
                    // Showing nearby people needs FriendManage to have called back with at least
                    // one nearby person. Otherwise an alert names the missing step and nothing is
                    // drawn.
                    if (tog_position.value == true)
                    {
                        if (FriendManage.isCallBack == false)
                        {
                            CPrint.printString("状态1");
                            InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_349"));
                            return;
                        }
                        else if (FriendManage.arr_NearbyPerson == null || FriendManage.arr_NearbyPerson.Count == 0)
                        {
                            CPrint.printString("状态2");
                            InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_350"));
                            return;
                        }

                        CPrint.printString("已经勾选定位");
                        CPrint.printString("openIDStr = "+openIDStr);
                        // friendlist is pointed at nearlyList and drawn from the current loadTime
                        // page, with the gender filter applied inside InitFriendList.
                        friendlist = nearlyList;
                        InitFriendList();
                    }
                    else
                    {
                        RefreshlefBtn();
                    }
                }     
            }
            else if (go == tog_recemassage.gameObject)
            {

            }
            else if (go == btn_change.gameObject)
            {
                // The refresh button asks the server about the next batch of up to nine nearby
                // openIds, using the same batching as GetNearPlayer.
                nearlyList.Clear();

                if (tog_position.value == false)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_351"), null, null, false, null, 10, null, 0);
                    return;
                }
                // Unlike the position toggle branch, these alerts do not return: the nearby list
                // is never null, and an empty one leaves openIDStr empty, so the rows are cleared.
                if (FriendManage.isCallBack == false)
                {
                    CPrint.printString("状态1");
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_349"));
                }
                else if (FriendManage.arr_NearbyPerson == null || FriendManage.arr_NearbyPerson.Count == 0)
                {
                    CPrint.printString("状态2");
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_350"));
                }

                openIDStr = string.Empty;

                // Batch walk, for example over 20 people: the first press sends 0-8 (numBefor 9),
                // then 9-17 (numBefor 18), then 18-19 (numBefor 20). The next press wraps back to
                // 0-8, because numBefor has reached the count.
                if (numBefor >= FriendManage.arr_NearbyPerson.Count)
                {
                    countRefresh = 0;
                    numBefor = 0;
                }
                // 9*(countRefresh+1) is the end index of batch number countRefresh. The following
                // check keeps any single batch at nine entries or fewer, measured from numBefor.
                int maxNum = Math.Min(FriendManage.arr_NearbyPerson.Count, 9 * (countRefresh + 1));
                if (maxNum - numBefor > 9)
                {
                    maxNum = 9 + numBefor;
                }
                for (int i = numBefor; i < maxNum; i++)
                {
                    if (i < maxNum - 1)
                    {
                        openIDStr = openIDStr + FriendManage.arr_NearbyPerson[i].openId + ",";
                    }
                    else
                    {
                        openIDStr = openIDStr + FriendManage.arr_NearbyPerson[i].openId;
                    }
                }
                countRefresh++;
                numBefor = maxNum;
              
                // btn_mask covers the refresh button for ten seconds, and HideBtn lifts it. While
                // it is up, clicks land on the mask branch, which only shows an alert.
                btn_mask.gameObject.SetActive(true);
                Invoke("HideBtn", 10f);

                CPrint.printString("openIDStr = " + openIDStr);

                // An empty batch, which happens when nobody is nearby, rebuilds the tab from the
                // emptied nearlyList without sending a request.
                if (openIDStr == string.Empty)
                {
                    nearlyList.Clear();
                    RefreshlefBtn();
                }
                else
                {
                    SendMsg_Nearly(int.Parse(BY_GlobalData.g_pid), openIDStr);
                }
                     
            }
            else if (go == btn_delete.gameObject)
            {
                // The buttons on the confirmation panel act on friendHandle, which the row's
                // delete button set when it opened the panel.
                SendMsg_RemoveFriend((byte)COMMON_PROTOCOL.Akt_ChangeFriend, friendHandle);
                panel_Remove.gameObject.SetActive(false);
            }
            else if (go == btn_lahei.gameObject)
            {
                SendMsg_BlackList(friendHandle);
                panel_Remove.gameObject.SetActive(false);
            }
            else if (go == btn_send.gameObject)
            {
                InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_354"));
                panel_Remove.gameObject.SetActive(false);
            }
            else if (go == btn_cancle.gameObject)
            {
                InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_355"));
                panel_Remove.gameObject.SetActive(false);
            }
            else if (go == btn_SCclose.gameObject)
            {
                panel_Remove.gameObject.SetActive(false);
            }
            else if (go.name == "btn_Chat")
            {
                InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));//暂不开放
            }
            else if (go.name == "btn_Give")
            {
                Link link = go.transform.parent.GetComponent<Link>();
                if (link == null)
                {
                    return;
                }
                object obj = link.LinkObject;
                if (obj == null)
                {
                    return;
                }

                BYGameFriend friend = (BYGameFriend)obj;
                friendHandle = friend;

                // On tab 1, giving to someone who is not yet a game friend first sends an add
                // request. Because isFromSend is set, the Akt_CorrelationFriend reply then opens
                // the transfer panel.
                if (sub_type == 1 && isHaveWeixinFriend(friend) == false)
                {
                    isFromSend = true;
                    SendMsg_AddFriend(friend);
                    return;
                }

                BY_LbPlayerNode player = GDUtil.myPlay as BY_LbPlayerNode;
               int vipLv = BY_VipProfiles.GetVipLevel(player.m_iTotalInfullNum);
                vipLv = 1000;
                if (vipLv < BY_GlobalData.presentLimitVipLv)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_330", BY_GlobalData.presentLimitVipLv), string.Empty, null, false, null, 10, null, false);
                    return;
                }
                // Close resets the tab and the gift state before panel 113 opens with the Present
                // type and the friend's user id.
                Close();
                int[] values = new int[2]
			    {
                    (int)UI_Transfer_panel.enumTranerPanelType.Present,
				    friend.userID
			    };
                UIManager.OpenUI("113", values);
            }
            else if (go.name == "btn_Delete")
            {
                Link link = go.transform.parent.GetComponent<Link>();
                if (link == null)
                {
                    return;
                }
                object obj = link.LinkObject;
                if (obj == null)
                {
                    return;
                }

                BYGameFriend friend = (BYGameFriend)obj;
                friendHandle = friend;

                lab_msg.text = TextLib.GetText("alert_320");

                panel_Remove.gameObject.SetActive(true);
                btn_SCclose.gameObject.SetActive(true);
                btn_delete.gameObject.SetActive(true);
                btn_lahei.gameObject.SetActive(true);
                btn_send.gameObject.SetActive(false);
                btn_cancle.gameObject.SetActive(false);
            }
            else if (go.name == "btn_Tili")
            {
                Link link = go.transform.parent.GetComponent<Link>();
                if (link == null)
                {
                    return;
                }
                object obj = link.LinkObject;
                if (obj == null)
                {
                    return;
                }

                BYGameFriend friend = (BYGameFriend)obj;

                // On tab 1, a user id of 0 or less makes this button an invite rather than a gift.
                // A repeat within 30 days is refused; otherwise a confirm dialog leads to
                // OnClickBtnOK, which reads go_Btn and friendHandle.
                if (sub_type == 1 && friend.userID <= 0)
                {
                    if (IsHaveInvited(friend.openId))
                    {
                        InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_642"));
                        return;
                    }

                    go_Btn = go;
                    // g_bLineVerify selects the alert text and the dialog variant. Both variants
                    // pass OnClickBtnOK as the callback.
                    if (BY_GlobalData.g_bLineVerify)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_622"), TextLib.GetText("alert_001"), OnClickBtnOK, false, null, 0, null, true);
                    }
                    else
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_676"), TextLib.GetText("alert_035"), OnClickBtnOK, true, null, 0, null, 0);
                    }
                     
                    friendHandle = friend;
                    return;
                }

                // A tab 1 person with a user id who is not yet a friend is added first.
                // isFromJinbi makes the add reply send the gift, and go_Btn keeps the button to
                // grey afterwards.
                if (sub_type == 1 && !isHaveWeixinFriend(friend))
                {
                    isFromJinbi = true;
                    go_Btn = go;
                    SendMsg_AddFriend(friend);
                }
                else
                {
                    // Gift rules: one gift per user id while it is listed in GiveIdArr, and no
                    // more than five recorded gifts in total.
                    if (isHaveNum(friend.userID))
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_348"), null, null, false, null, 10, null, 0);
                        return;
                    }
                    if (GiveIdArr.Count >= 5)
                    {
                        CPrint.printString("赠送失败");
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_462"), null, null, false, null, 10, null, 0);
                        return;
                    }
                    friendHandle = friend;

                    go_Btn = go;
                    SendMsg_GiveMoney(friend);
                }
            }
            else if (go.name == "btn_Add")//添加
            {
                // Add opens panel 173 with the user id and the nickname as strings.
                Link link = go.transform.parent.GetComponent<Link>();
                if (link == null)
                {
                    return;
                }
                object obj = link.LinkObject;
                if (obj == null)
                {
                    return;
                }

                BYGameFriend friend = (BYGameFriend)obj;
                friendHandle = friend;
                string[] values = new string[2]{
                   
                    friend.userID.ToString(),
                    friend.nickName
                };
                UIManager.OpenUI("173", values);
            }
            else if (go.name == "btn_Back")
            {
                // Un-blacklisting uses the same Akt_ChangeFriend request as deleting a friend. The
                // reply's blacklist branch then updates the list and the count.
                Link link = go.transform.parent.GetComponent<Link>();
                if (link == null)
                {
                    return;
                }
                object obj = link.LinkObject;
                if (obj == null)
                {
                    return;
                }

                BYGameFriend friend = (BYGameFriend)obj;

                SendMsg_RemoveFriend((byte)COMMON_PROTOCOL.Akt_ChangeFriend, friend);
            }
            else if (go.name == "btn_Agree")
            {
                Link link = go.transform.parent.GetComponent<Link>();
                if (link == null)
                {
                    return;
                }
                object obj = link.LinkObject;
                if (obj == null)
                {
                    return;
                }

                BYGameFriend friend = (BYGameFriend)obj;
                friendHandle = friend;
                // applyHandle tells the reply to add the applicant to game friends; the way sent
                // is JW_UI.
                applyHandle = 1;
                SendMsg_ApplyAddFriend(friend.userID, string.Empty, (int)InternationalTools.enumJoinWay.JW_UI, int.Parse(BY_GlobalData.g_pid));
            }
            else if (go.name == "btn_Refuse")
            {
                Link link = go.transform.parent.GetComponent<Link>();
                if (link == null)
                {
                    return;
                }
                object obj = link.LinkObject;
                if (obj == null)
                {
                    return;
                }

                BYGameFriend friend = (BYGameFriend)obj;
                friendHandle = friend;
                // Refusal sends way 2 instead of JW_UI. joinWay keeps whatever way was sent, for
                // the reply to read.
                applyHandle = 2;

                SendMsg_ApplyAddFriend(friend.userID, string.Empty, 2, int.Parse(BY_GlobalData.g_pid));
            }
            else if (go == btn_mask.gameObject)
            {
                // The mask explains why refreshing is blocked, with one text when location is on
                // and another when it is off.
                if (tog_position.value == true)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_356"), null, null, false, null, 10, null, 0);
                }
                else
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_351"), null, null, false, null, 10, null, 0);
                }
               
            }

        }

        /// <summary>
        /// Confirms an invite. It hides the pressed button, sends Akt_SendInviteInfo for
        /// friendHandle, then refreshes that openId's "openId,time" entry or appends one. Finally
        /// it saves the whole list joined by '|', repeating SetInvitedInfo's steps inline; for
        /// example, two entries are saved as "a,100|b,200".
        /// </summary>
        public void OnClickBtnOK()
        {
            go_Btn.SetActive(false);
            SendMsg_SendInviteInfo(friendHandle.openId);
            if (IsContainId(friendHandle.openId))
            {
                for (int i = 0; i < UI_Friend.INvitedIdArr.Count; i++)
                {
                    string[] arr = UI_Friend.INvitedIdArr[i].Split(',');
                    if (arr[0] == friendHandle.openId)
                    {
                        UI_Friend.INvitedIdArr[i] = friendHandle.openId + "," + Sdk.Tools.GetTime_Local().ToString();
                    }
                }
            }
            else
            {
                UI_Friend.INvitedIdArr.Add(friendHandle.openId + "," + Sdk.Tools.GetTime_Local().ToString());
            }

            string str = string.Empty;
            for (int i = 0; i < UI_Friend.INvitedIdArr.Count; i++)
            {
                if (i < UI_Friend.INvitedIdArr.Count - 1)
                {
                    str = str + UI_Friend.INvitedIdArr[i] + "|";
                }
                else
                {
                    str = str + UI_Friend.INvitedIdArr[i];
                }
            }
            FriendManage.SaveInviteInfo(str);
            InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_623"));
        }

        //加载赠送信息
        public static void LoadLocalGiveInfo()
        {
            // Loading is skipped when GiveIdArr already has entries, so stored data never
            // overwrites ids taken from the server reply. Empty storage leaves the list empty.
            if (GiveIdArr.Count > 0)
            {
                return;
            }
            userIDArr = FriendManage.LoadGiveInfo();
            if (string.IsNullOrEmpty(userIDArr))
            {
                return;
            }

            int[] arr = Sdk.Tools.splitStrToIntArr(userIDArr, ",");
            for (int i = 0; i < arr.Length; i++)
            {
                GiveIdArr.Add(arr[i]);
            }
        }

        //保存赠送信息
        public static void SetGiveInfo(int userId)
        {
            // The id is appended to both the text and the list forms, and the text is saved at
            // once, so the gift stays recorded across restarts.
            userIDArr = userIDArr + "," + userId;
            GiveIdArr.Add(userId);
            FriendManage.SaveGiveInfo(userIDArr);
        }

        /// <summary>
        /// Restores invite entries only into an empty list. FriendManage.LoadInviteInfo fills
        /// FriendManage.inviteInfo, which is then split on '|' into "openId,time" entries.
        /// </summary>
        public static void LoadLocalInviteInfo()
        {
            if (UI_Friend.INvitedIdArr.Count > 0)
            {
                return;
            }

            FriendManage.LoadInviteInfo();
            if (string.IsNullOrEmpty(FriendManage.inviteInfo))
            {
                CPrint.printString(TAG + "邀请信息为空");
                return;
            }
            string[] strArr = FriendManage.inviteInfo.Split('|');

            foreach (string key in strArr)
            {
                CPrint.printString(TAG + "inviteArr = " + key);

                UI_Friend.INvitedIdArr.Add(key) ;                                   
            }
        
        }
        //存储邀请信息
        public static void SetInvitedInfo(string openId)
        {
            // Refreshes the time on every existing entry for openId, or appends a new one. The
            // whole list is then rewritten to storage.
            if (IsContainId(openId))
            {
                for (int i = 0; i < UI_Friend.INvitedIdArr.Count; i++)
                {
                    string[] arr = UI_Friend.INvitedIdArr[i].Split(',');
                    if (arr[0] == openId)
                    {
                        UI_Friend.INvitedIdArr[i] = openId + "," + Sdk.Tools.GetTime_Local().ToString();
                    }
                }
            }
            else
            {
                UI_Friend.INvitedIdArr.Add(openId + "," + Sdk.Tools.GetTime_Local().ToString());
            }

            string str = string.Empty;
            for (int i = 0; i < UI_Friend.INvitedIdArr.Count; i++)
            {
                if (i < UI_Friend.INvitedIdArr.Count - 1)
                {
                    str = str + UI_Friend.INvitedIdArr[i] + "|";
                }
                else
                {
                    str = str + UI_Friend.INvitedIdArr[i];
                }
            }
            FriendManage.SaveInviteInfo(str);
        }

        //是否已经邀请了
        public static bool IsHaveInvited(string openId)
        {
            // True when an entry for openId is at most 30 days old. Times are taken as
            // milliseconds, so (server time - entry time)/1000 is compared with 2,592,000 seconds.
            // For example, an entry 2,592,000,999 ms old gives 2,592,000 after integer division
            // and still counts as invited.
            for (int i = 0; i < UI_Friend.INvitedIdArr.Count; i++)
            {
                string[] arr = UI_Friend.INvitedIdArr[i].Split(',');
                string timeStr = arr[1];
                long time = Sdk.Tools.str2Long(timeStr);
                if (arr[0] == openId && ((BY_GlobalData.GetServerTime() - time) / 1000) <= 30 * 24 * 3600)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool IsContainId(string openId)
        {
            // Matches only the openId part before the comma and ignores the entry's age, so an
            // expired invite is updated in place rather than added twice.
            for (int i = 0; i < UI_Friend.INvitedIdArr.Count; i++)
            {
                string[] arr = UI_Friend.INvitedIdArr[i].Split(',');
                if (arr[0] == openId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Polls once a second, while the panel is active, until FriendManage.isCallBack turns
        /// true. Meanwhile, on the nearby tab, it empties the table and, with location on, shows a
        /// waiting text in the loading label. Once the callback has arrived, the nearby tab fetches
        /// its first batch through GetNearPlayer. Close cancels any pending poll.
        /// </summary>
        public void CheckBack()
        {
            if (FriendManage.isCallBack == false)
            {
                if (sub_type == (int)subType.type_near)
                {
                    lab_Tishi.gameObject.SetActive(false);
                    if (table.transform.childCount > 0)
                    {
                        int n = table.transform.childCount;
                        // Taking child 0 each time works because moving a row to its pool removes
                        // it from the table and shifts the rest down.
                        for (int i = 0; i < n; i++)
                        {
                            Transform trans0 = table.transform.GetChild(0);
                            if (trans0.gameObject.name.Contains("lab_Clone"))
                            {
                                trans0.parent = self.transform;
                            }
                            else if (trans0.gameObject.name.Contains("spr_Friend"))
                            {
                                trans0.parent = tab_friend.transform;
                            }
                            else if (trans0.gameObject.name.Contains("spr_Black"))
                            {
                                trans0.parent = tab_apply1.transform;
                            }
                            else if (trans0.gameObject.name.Contains("spr_Apply"))
                            {
                                trans0.parent = tab_apply.transform;
                            }
                        }
                    }
                    btn_addfriend.gameObject.SetActive(false);

                    if (tog_position.value == true)
                    {
                        lab_Clone.text = TextLib.GetText("alert_444");
                        lab_Clone.gameObject.SetActive(true);
                        lab_Clone.transform.localPosition = new Vector3(105f, 30, 0);
                    }
                }
                else
                {
                    // On other tabs the waiting text is hidden, but the poll keeps running until
                    // the callback arrives.
                    lab_Clone.gameObject.SetActive(false);
                }

                if (self != null && self.gameObject.activeSelf)
                {
                    Invoke("CheckBack", 1f);

                }
            }
            else
            {
                CPrint.printString("加载结束");
                lab_Clone.gameObject.SetActive(false);
                if (sub_type == (int)subType.type_near && self != null)
                {
                    GetNearPlayer();
                }
              
            }
        }

        /// <summary>
        /// Invoked by name after ten seconds; it releases the click lock only while a live panel
        /// exists.
        /// </summary>
        public void openSending()
        {
            if (self != null) isSending = false;
        }

        //是否有赠送的账号
        public static bool isHaveNum(int num)
        {

            // Linear search of the recorded gift ids. It drives both the gift refusal in OnClick
            // and the greyed button sprite on rows.
            for (int i = 0; i < GiveIdArr.Count; i++)
            {
                if (GiveIdArr[i] == num)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// True at five or more recorded gifts, the same cap OnClick applies before sending a
        /// present.
        /// </summary>
        public static bool isHaveCount()
        {
            return GiveIdArr.Count >= 5;
        }

        /// <summary>
        /// Invoked ten seconds after a nearby refresh to lift the mask over the refresh button.
        /// </summary>
        void HideBtn()
        {
            btn_mask.gameObject.SetActive(false);
        }

        //发送获取列表消息
        private void SetGetListSendMsg()
        {
            // Runs after RefreshlefBtn on a tab click. Tab 1 on YYB only shows a notice, and the
            // nearby tab highlights its button and starts the CheckBack poll. The other tabs were
            // already requested by RefreshlefBtn, so nothing more happens for them.
            if (sub_type == (int)subType.type_Weixin)
            {
                // g_pid is a string, so the enum value is turned into text for the comparison;
                // int.Parse turns it back when a request needs the number.
                if (BY_GlobalData.g_pid == (int)EAccountPlatform.YYB + string.Empty)
                {
                    lab_Tishi.text = TextLib.GetText("alert_314");
                    lab_Tishi.gameObject.SetActive(true);
                    return; 
                }
            }
            else if (sub_type == (int)subType.type_near)
            {
                nearlyList.Clear();
                for (int i = 0; i < lefBtnArr.Length; i++)
                {
                    UISprite sprite_select = lefBtnArr[i].transform.FindChild("spr_select").GetComponent<UISprite>();
                    if (sub_type == i + 1)
                    {
                        sprite_select.gameObject.SetActive(true);
                    }
                    else
                    {
                        sprite_select.gameObject.SetActive(false);
                    }
                }
                CheckBack();
            }
        }

        /// <summary>
        /// Sends the next batch of up to nine nearby openIds, batched like the refresh button. The
        /// Akt_Nearly reply replaces nearlyList and rebuilds the tab.
        /// </summary>
        private void GetNearPlayer()
        {
            openIDStr = string.Empty;

            if (numBefor >= FriendManage.arr_NearbyPerson.Count)
            {
                countRefresh = 0;
                numBefor = 0;
            }

            CPrint.printString("FriendManage.arr_NearbyPerson.Count = " + FriendManage.arr_NearbyPerson.Count + ",countRefresh = " + countRefresh + ",numBefor = " + numBefor);

            int maxNum = Math.Min(FriendManage.arr_NearbyPerson.Count, 9 * (countRefresh + 1));
            if (maxNum - numBefor > 9)
            {
                maxNum = 9 + numBefor;
            }

            CPrint.printString("numBefor = "+numBefor);

            for (int i = numBefor; i < maxNum; i++)
            {
                if (i < maxNum - 1)
                {
                    openIDStr = openIDStr + FriendManage.arr_NearbyPerson[i].openId + ",";
                }
                else
                {
                    openIDStr = openIDStr + FriendManage.arr_NearbyPerson[i].openId;
                }
            }
            countRefresh++;
            numBefor = maxNum;

            CPrint.printString("openIDStr = " + openIDStr);

            if (openIDStr == string.Empty)
            {
                nearlyList.Clear();
                RefreshlefBtn();
            }
            else
            {
                SendMsg_Nearly(int.Parse(BY_GlobalData.g_pid), openIDStr);
            }
               
        }

        public override void HideUI()
        {
            base.HideUI();
        }

        public static void Clear()
        {
            // Resets the first-show counter, so the platform notice appears again on the next
            // ShowUI.
            showTime = 0;
        }

        //关闭
        void Close()
        {
            // The CheckBack poll is cancelled first, so a pending call does not run after the
            // panel is hidden.
            CancelInvoke("CheckBack");

            page_black = 1;
            // GiveIdArr is emptied here. LoadLocalGiveInfo or the next Akt_PresentList reply fills
            // it again.
            GiveIdArr.Clear();
            sub_type = 1;
            for (int i = 0; i < lefBtnArr.Length; i++)
            {
                UISprite sprite_select = lefBtnArr[i].transform.FindChild("spr_select").GetComponent<UISprite>();
                sprite_select.gameObject.SetActive(false);
            }
            HideUI();
        }

        private void RefreshlefBtn()
        {
            // Rebuilds the current tab. It returns every table row to its pool by name, highlights
            // the tab button, clears the old list and sends the first page request, pointing
            // friendlist at the FriendManage list the reply will fill. The nearby tab instead
            // draws nearlyList straight away.
            if (table.transform.childCount > 0)
            {
                int n = table.transform.childCount;
                for (int i = 0; i < n; i++)
                {
                    Transform trans0 = table.transform.GetChild(0);
                    // Instantiated rows are named after their template plus "(Clone)", so Contains
                    // matches copies as well as originals.
                    if (trans0.gameObject.name.Contains("lab_Clone"))
                    {
                        trans0.parent = self.transform;
                    }
                    else if (trans0.gameObject.name.Contains("spr_Friend"))
                    {
                        trans0.parent = tab_friend.transform;
                    }
                    else if (trans0.gameObject.name.Contains("spr_Black"))
                    {
                        trans0.parent = tab_apply1.transform;
                    }
                    else if (trans0.gameObject.name.Contains("spr_Apply"))
                    {
                        trans0.parent = tab_apply.transform;
                    }
                  
                }
            }

            for (int i = 0; i < lefBtnArr.Length; i++)
            {
                UISprite sprite_select = lefBtnArr[i].transform.FindChild("spr_select").GetComponent<UISprite>();
                if (sub_type == i + 1)
                {
                    sprite_select.gameObject.SetActive(true);
                }
                else
                {
                    sprite_select.gameObject.SetActive(false);
                }
            }

            lab_Clone.gameObject.SetActive(false);

            // friendlist refers to a FriendManage list or to nearlyList, not to a copy, so Clear
            // empties that shared list. The nearby tab is skipped to keep nearlyList.
            if (sub_type != (int)subType.type_near)
            {
                friendlist.Clear();
            }

            if (sub_type == (int)subType.type_Weixin)
            {
                page_black = 1;
                loadTime = 0;

                // The request is sent before friendlist is repointed. The reply arrives later and
                // calls InitFriendList itself when tab 1 is still shown.
                SendMsg_GetWeixinOrQQFriend(int.Parse(BY_GlobalData.g_pid), 1);
                friendlist = FriendManage.friendArr_ChannelGameFriend;
                tog_recemassage.gameObject.SetActive(false);
                btn_addfriend.gameObject.SetActive(true);
                tog_position.gameObject.SetActive(false);
                tog_man.gameObject.SetActive(false);
                tog_woman.gameObject.SetActive(false);
                btn_change.gameObject.SetActive(false);
                lab_Tishi.gameObject.SetActive(false);
                btn_mask.gameObject.SetActive(false);
            }
            else if (sub_type == (int)subType.type_game || sub_type == (int)subType.type_apply)
            {
                page_black = 1;
                loadTime = 0;
                if (sub_type == (int)subType.type_game)
                {
                    SendMsg_GetFriendList(page_black, 1);
                    friendlist = FriendManage.friendArr_BYGameFriend;
                }
                else 
                {
                    // The application list is cleared first, and page 1 is requested with
                    // friendType 0.
                    FriendManage.friendArr_ApplyFriend.Clear();
                    SendMsg_GetFriendList(1, 0);
                    friendlist = FriendManage.friendArr_ApplyFriend;
                    CPrint.printString("申请好友数量："+friendlist.Count);
                }
               
                tog_recemassage.gameObject.SetActive(false);
                btn_addfriend.gameObject.SetActive(true);
                tog_position.gameObject.SetActive(false);
                tog_man.gameObject.SetActive(false);
                tog_woman.gameObject.SetActive(false);
                btn_change.gameObject.SetActive(false);
                btn_mask.gameObject.SetActive(false);
            }
            else if (sub_type == (int)subType.type_black)
            {
                page_black = 1;
                loadTime = 0;
                lab_Tishi.gameObject.SetActive(false);
                SendMsg_GetFriendList(page_black, 2);
                friendlist = FriendManage.friendArr_BlackFriend;
                tog_recemassage.gameObject.SetActive(false);
                btn_addfriend.gameObject.SetActive(false);
                tog_position.gameObject.SetActive(false);
                tog_man.gameObject.SetActive(false);
                tog_woman.gameObject.SetActive(false);
                btn_change.gameObject.SetActive(false);
                btn_mask.gameObject.SetActive(false);
            }
            else if (sub_type == (int)subType.type_near)
            {
                friendlist = nearlyList;
                tog_recemassage.gameObject.SetActive(false);
                btn_addfriend.gameObject.SetActive(false);
                tog_position.gameObject.SetActive(true);
                tog_man.gameObject.SetActive(true);
                tog_woman.gameObject.SetActive(true);
                btn_change.gameObject.SetActive(true);
                lab_Tishi.gameObject.SetActive(false);
                InitFriendList();
            }
        }

        //列表刷新
        public void RefreshList()
        {
            // Updates the rows in place after a local removal. Surplus rows go back to their pools
            // from the end of the table, then each remaining row is rebound to friendlist[i]
            // without creating new rows; for example, 8 rows and 7 friends move one row out and
            // rebind seven.
            if (table.transform.childCount > friendlist.Count)
            {
                int n = table.transform.childCount - friendlist.Count;
                for (int i = 0; i < n; i++)
                {
                    Transform trans0 = table.transform.GetChild(table.transform.childCount - 1 - i);
                    if (trans0.gameObject.name.Contains("lab_Clone"))
                    {
                        trans0.parent = self.transform;
                    }
                    else if (trans0.gameObject.name.Contains("spr_Friend"))
                    {
                        trans0.parent = tab_friend.transform;
                    }
                    else if (trans0.gameObject.name.Contains("spr_Black"))
                    {
                        trans0.parent = tab_apply1.transform;
                    }
                    else if (trans0.gameObject.name.Contains("spr_Apply"))
                    {
                        trans0.parent = tab_apply.transform;
                    }
                }
            }
            if (sub_type == (int)subType.type_Weixin)
            {
                friendlist = FriendManage.friendArr_ChannelGameFriend;
            }
            else if (sub_type == (int)subType.type_game)
            {
                friendlist = FriendManage.friendArr_BYGameFriend;
            }
            else if (sub_type == (int)subType.type_apply)
            {
                friendlist = FriendManage.friendArr_ApplyFriend;
            }
            else if (sub_type == (int)subType.type_black)
            {
                friendlist = FriendManage.friendArr_BlackFriend;
            }
            else if (sub_type == (int)subType.type_near)
            {
                friendlist = nearlyList;
                // With location off, the nearby tab leaves its rows as they are.
                if (tog_position.value == false)
                {
                    return;
                }

                List<BYGameFriend> newList = new List<BYGameFriend>();

                for (int i = 0; i < friendlist.Count; i++)
                {
                    if (tog_woman.value == false && tog_man.value == false)
                    {
                        newList.Add(friendlist[i]);
                    }
                    else
                    {
                        if (tog_man.value == true)
                        {
                            newList.Add(friendlist[i]);
                        }
                        if (tog_woman.value == true)
                        {
                            newList.Add(friendlist[i]);
                        }
                    }
                }

                friendlist = newList;

            }

            // An empty list shows the tab's empty-state text and springs the view to the top. The
            // blacklist and nearby tabs show no text.
            if (friendlist == null || friendlist.Count == 0)
            {
                if (sub_type == (int)subType.type_Weixin)
                {
                    if (BY_GlobalData.g_pid == (int)EAccountPlatform.WX + string.Empty)
                    {
                        lab_Tishi.text = TextLib.GetText("alert_315");
                        lab_Tishi.gameObject.SetActive(true);
                    }
                    else if (BY_GlobalData.g_pid == (int)EAccountPlatform.QQ + string.Empty)
                    {
                        lab_Tishi.text = TextLib.GetText("alert_316");
                        lab_Tishi.gameObject.SetActive(true);
                    }
                }
                else if (sub_type == (int)subType.type_game)
                {
                    lab_Tishi.text = TextLib.GetText("alert_317");
                    lab_Tishi.gameObject.SetActive(true);
                }
                else if (sub_type == (int)subType.type_apply)
                {
                    lab_Tishi.text = TextLib.GetText("alert_357");
                    lab_Tishi.gameObject.SetActive(true);
                }

                SpringPanel.Begin(listView.gameObject, new Vector3(0f, 0f, 0f), 100f);

                return;
            }

            lab_Tishi.gameObject.SetActive(false);
            // With three rows or fewer, the view is sprung back to the top.
            if (table.transform.childCount <= 3)
            {
                SpringPanel.Begin(listView.gameObject, new Vector3(0f, 0f, 0f), 100f);
            }

            for (int i = 0; i < table.transform.childCount; i++)
            {
                GameObject go = table.transform.GetChild(i).gameObject;
                Transform goTr = go.transform;
                // Row i shows friendlist[i], in table child order.
                BYGameFriend friend = friendlist[i];

                UILabel name_lab = go.transform.FindChild("name_lab").GetComponent<UILabel>();
                name_lab.text = friend.nickName;
                GameTools.SetLabText_LimitW(name_lab, 150f, 120f);

                UITexture head_tex = goTr.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
                GameObject headMaskObj = goTr.FindChild("head_sprBg/head_Mask").gameObject;
                CPrint.printString("头像地址：" + friend.headIconUrl);
                head_tex.mainTexture = default_Texture;
                FriendManage.DownloadFriendHead(friend.headIconUrl, null, head_tex, null);
                if (sub_type != (int)subType.type_apply)
                {
                    UILabel vipLab = goTr.FindChild("Lv_spr/lv_lab").GetComponent<UILabel>();
                    vipLab.text = "LV." + friend.lv;
                    UISprite sexSpr = goTr.FindChild("spr_sex").GetComponent<UISprite>();

                    if (friend.sex == (int)BY_PlayerNode.enumSex.SEX_FEMALE)
                    {
                        PicLib.SetUISpriteByNum(sexSpr, "by_lobby_rank_female", true);
                       
                    }
                    else  
                    {
                        PicLib.SetUISpriteByNum(sexSpr, "by_lobby_rank_male", true);
                                                                     
                    }

                    if (sub_type == (int)subType.type_Weixin || sub_type == (int)subType.type_game)//微信，游戏好友
                    {
                        GameObject btn_chat = goTr.FindChild("btn_Chat").gameObject;
                        GameObject btn_delete = goTr.FindChild("btn_Delete").gameObject;

                        GameObject btn_give = goTr.FindChild("btn_Give").gameObject;
                        GameObject btn_tili = goTr.FindChild("btn_Tili").gameObject;
                      
                        UILabel lastTime_lab = goTr.FindChild("lab_alert").GetComponent<UILabel>();

                        UISprite spr_tiliBg = btn_tili.transform.FindChild("Background").GetComponent<UISprite>();


                        btn_give.SetActive(true);
                        btn_chat.SetActive(true);
                        
                        if (isHaveNum(friend.userID))
                        {
                            PicLib.SetUISpriteByNum(spr_tiliBg, "by_hy_yxhy_z2", true);
                        }
                        else
                        {
                            PicLib.SetUISpriteByNum(spr_tiliBg, "by_hy_yxhy_z", true);
                        }
                       
                        // Time since last online: the server time minus the friend's time
                        // converted by JavaTimeToUnityTime, formatted by getTimeStr2.
                        lastTime_lab.text = Sdk.Tools.getTimeStr2(BY_GlobalData.GetServerTime() - Sdk.Tools.JavaTimeToUnityTime(friend.time_OnlineTime));

                        // Buttons are laid out leftward from x=264 in steps of 75. Tab 1 puts tili
                        // at 264, give at 189 and chat at 114. Tab 2 puts delete at 264 and shifts
                        // the others to 189, 114 and 39.
                        int righX = 264;

                             int dis = 75;

                        if (sub_type == (int)subType.type_Weixin)
                        {  
                            btn_delete.gameObject.SetActive(false);                      

                            btn_tili.transform.localPosition = new Vector3(righX, btn_tili.transform.localPosition.y, btn_tili.transform.localPosition.z);
                            btn_give.transform.localPosition = new Vector3(righX - dis, btn_give.transform.localPosition.y, btn_give.transform.localPosition.z);

                            btn_chat.transform.localPosition = new Vector3(righX - dis * 2, btn_chat.transform.localPosition.y, btn_chat.transform.localPosition.z);

                          
                        }
                        else
                        {
                            btn_delete.gameObject.SetActive(true);
              
                            btn_tili.transform.localPosition = new Vector3(righX - dis, btn_tili.transform.localPosition.y, btn_tili.transform.localPosition.z);
                            btn_give.transform.localPosition = new Vector3(righX - dis * 2, btn_give.transform.localPosition.y, btn_give.transform.localPosition.z);

                            btn_chat.transform.localPosition = new Vector3(righX - dis * 3, btn_chat.transform.localPosition.y, btn_chat.transform.localPosition.z);
                            // Delete takes its y and z from chat, which sits on the same line.
                            btn_delete.transform.localPosition = new Vector3(righX, btn_chat.transform.localPosition.y, btn_chat.transform.localPosition.z);
                        }

                        AddClick(btn_tili);
                        AddClick(btn_chat);
                        AddClick(btn_delete);
                        AddClick(btn_give);

                    }
                    else if (sub_type == (int)subType.type_black || sub_type == (int)subType.type_near)//黑名单,附近玩家
                    {
                        GameObject btn_add = goTr.FindChild("btn_Add").gameObject;
                        GameObject btn_back = goTr.FindChild("btn_Back").gameObject;
                      
                        if (sub_type == (int)subType.type_black)
                        {
                            btn_add.SetActive(false);
                            btn_back.SetActive(true);
                        }
                        else
                        {
                            btn_add.SetActive(true);
                            btn_back.SetActive(false);
                        }

                        AddClick(btn_add);
                        AddClick(btn_back);
                    }
                }
                else //请求添加我为好友界面
                {
                    GameObject btn_agree = goTr.FindChild("btn_Agree").gameObject;
                    GameObject btn_refuse = goTr.FindChild("btn_Refuse").gameObject;

                    UILabel lab_Info = goTr.FindChild("lab_info").GetComponent<UILabel>();
                    UISprite sexSpr = goTr.FindChild("spr_sex").GetComponent<UISprite>();

                    if (friend.sex == (int)BY_PlayerNode.enumSex.SEX_FEMALE)
                    {
                        PicLib.SetUISpriteByNum(sexSpr, "by_lobby_rank_female", true);

                    }
                    else
                    {
                        PicLib.SetUISpriteByNum(sexSpr, "by_lobby_rank_male", true);

                    }

                    AddClick(btn_agree);
                    AddClick(btn_refuse);

                    if (friend.message == null)
                    {
                        friend.message = string.Empty;
                    }

                    if (friend.message.Length > 10)
                    {
                        lab_Info.text = TextLib.GetText("alert_459") + friend.message.Remove(10) + "...";
                    }
                    else
                    {
                        lab_Info.text = TextLib.GetText("alert_459") + friend.message;
                    }
                }
 
                // The Link component carries the bound friend to OnClick. Pooled rows keep their
                // component and only receive the new friend.
                Link goLink = go.GetComponent<Link>();
                if (goLink == null)
                {
                    go.AddComponent<Link>().LinkObject = friend;
                }
                else
                {
                    goLink.LinkObject = friend;
                }
            }

            // Asks the table to lay its rows out again before the scroll view is adjusted to its
            // contents.
            table.repositionNow = true;

            GameTools.SetUIScrollViewScroll(listView, table.transform);
        }

        //Scrollview滚动结束
        private void OnDragFinished()
        {
            // Acts only when a downward drag has ended at an edge. The total is blackCount on the
            // blacklist, the local nearby count on the nearby tab and listCount elsewhere. For
            // example, with 23 friends, loadTime 0 gives 23 > 10 and starts page two, while
            // loadTime 2 gives 23 > 30, which stops.
            if (listView.dir > 0 && listView.isDragFinished && listView.isToTopOrBottom)
            {
                CPrint.printError(TAG + "向下到底了");
                
                int friendCount = 0;
                if (sub_type == (int)subType.type_black)
                {
                    friendCount = blackCount;
                }
                else if (sub_type == (int)subType.type_near)
                {
                    friendCount = friendlist.Count;
                }
                else
                {
                    friendCount = listCount;
                }

                CPrint.printError(TAG + "friendCount = " + friendCount);

                if (friendCount > (loadTime + 1) * loadCount && isLoadOver)
                {
                    lab_Clone.text = TextLib.GetText("alert_455");//显示加载中..
                    labObj = lab_Clone.gameObject;
                    labObj.SetActive(true);

                    Transform trans = labObj.transform;
                    trans.parent = table.transform;
                    loadTime++;
                    isLoadOver = false;
                    // The loading label takes the slot of the next page's first row, y = -(53 +
                    // 10*loadTime*103), which is -1083 for loadTime 1.
                    trans.localPosition = new Vector3(start_x, -start_y - loadCount * loadTime * dis_y, 0f);
                    trans.localScale = Vector3.one;
                    // One second later, DeleLoadClone removes the label and asks for the next
                    // page.
                    Invoke("DeleLoadClone", 1f);
                }
            }
        }


        private bool isHaveWeixinFriend(BYGameFriend friend)
        {
            // True when the user id is in friendIDArr, which holds the ids from the gift list
            // reply plus friends added since. A tab 1 person not found there is added before any
            // gift is sent.
            for (int i = 0; i < friendIDArr.Count; i++)
            {
                if (friend.userID == friendIDArr[i])
                {
                    return true;
                }
            }

            return false;
        }

        private void DeleLoadClone()
        {
            // Returns the loading label under the panel, then advances page_black and requests
            // that page for the current tab. The nearby tab already holds its data locally and
            // just draws the next slice.
            labObj.SetActive(false);
            labObj.transform.parent = self.transform;
            if (sub_type == (int)subType.type_black)
            {
                page_black++;
                SendMsg_GetFriendList(page_black, 2);
            }
            else if (sub_type == (int)subType.type_Weixin)
            {
                UnityEngine.Debug.LogError("加载微信好友");
                page_black++;
                SendMsg_GetWeixinOrQQFriend(int.Parse(BY_GlobalData.g_pid), page_black);
            }
            else if (sub_type == (int)subType.type_game)
            {
                UnityEngine.Debug.LogError("加载游戏好友");
                page_black++;
                SendMsg_GetFriendList(page_black, 1);
            }
            else if (sub_type == (int)subType.type_apply)
            {
                page_black++;
                SendMsg_GetFriendList(page_black, 0);
            }
            else
            {
                InitFriendList();
            }
        }


        private void InitFriendList()
        {
            // Draws the current page of friendlist into the table, appending to the rows of
            // earlier pages. Each row is taken from its tab's pool or instantiated from the
            // template, then positioned, filled and bound through Link. The method ends by
            // releasing isSending and isLoadOver.
            UISprite tab;
            if (friendlist == null || friendlist.Count == 0)
            {
                // On an empty list, isLoadOver and isSending are released here too, so paging and
                // clicks are not left blocked.
                isLoadOver = true;
                if (sub_type == (int)subType.type_Weixin)
                {
                    if (BY_GlobalData.g_pid == (int)EAccountPlatform.WX + string.Empty)
                    {
                        lab_Tishi.text = TextLib.GetText("alert_315");
                        lab_Tishi.gameObject.SetActive(true);
                    }
                    else if (BY_GlobalData.g_pid == (int)EAccountPlatform.QQ + string.Empty)
                    {
                        lab_Tishi.text = TextLib.GetText("alert_316");
                        lab_Tishi.gameObject.SetActive(true);
                    }
                }
                else if (sub_type == (int)subType.type_game)
                {
                    lab_Tishi.text = TextLib.GetText("alert_317");
                    lab_Tishi.gameObject.SetActive(true);
                }
                else if (sub_type == (int)subType.type_apply)
                {
                    lab_Tishi.text = TextLib.GetText("alert_357");
                    lab_Tishi.gameObject.SetActive(true);
                }
                else if (sub_type == (int)subType.type_near)
                {
                    CPrint.printString("状态3");
                }

                SpringPanel.Begin(listView.gameObject, new Vector3(0f, 0f, 0f), 100f);

                isSending = false;

                return;
            }

            lab_Tishi.gameObject.SetActive(false);
            CPrint.printString("friendlistcount =" + friendlist.Count);
            if (sub_type == (int)subType.type_near)
            {               
                // Nearby rows need location on. Returning here leaves isLoadOver and isSending as
                // they were.
                if(tog_position.value == false)
                {
                    CPrint.printString("未开启定位");
                    return;
                }

                // Gender filter: sex 0 passes the man toggle and sex 1 the woman toggle, and with
                // both off everyone stays. friendlist is replaced by the filtered copy, so
                // nearlyList itself keeps every person.
                List<BYGameFriend> newList = new List<BYGameFriend>();

                newList.Clear();
                for (int i = 0; i < friendlist.Count; i++)
                {
                    if (tog_woman.value == false && tog_man.value == false)
                    {
                        newList.Add(friendlist[i]);
                        
                    }
                    else 
                    {
                        if (tog_man.value == true && friendlist[i].sex == 0)
                        {
                            newList.Add(friendlist[i]);
                        }
                        if (tog_woman.value == true && friendlist[i].sex == 1)
                        {
                            newList.Add(friendlist[i]);
                        }
                    }
                }

                friendlist = newList;
                CPrint.printString("newlist =" + newList.Count);
            }


            // Template per tab: spr_Friend for tabs 1 and 2, spr_Black for the blacklist and
            // nearby tabs, and spr_Apply for applications.
            if (sub_type == (int)subType.type_Weixin || sub_type == (int)subType.type_game)
            {
                tab = spr_Friend;
            }
            else if (sub_type == (int)subType.type_black || sub_type == (int)subType.type_near)
            {
                tab = spr_Black;
            }
            else
            {
                tab = spr_Apply;
            }

            // For example, with 23 entries, loadTime 0 draws 0-9, loadTime 1 draws 10-19 and
            // loadTime 2 draws 20-22.
            int num = Mathf.Min(friendlist.Count, loadCount * (loadTime + 1));
            CPrint.printString("数量：" + (num - (loadCount * loadTime)));
            for (int i = loadCount * loadTime; i < num; i++)
            {
                GameObject go = null;
                
                if (sub_type == (int)subType.type_Weixin || sub_type == (int)subType.type_game)
                {
                    if (tab_friend.transform.childCount > 0)
                    {
                        go = tab_friend.transform.GetChild(0).gameObject;
                    }
                    else
                    {
                        go = GameObject.Instantiate(tab.gameObject);
                    }
                }
                else if (sub_type == (int)subType.type_black)
                {
                    if (tab_apply1.transform.childCount > 0)
                    {
                        go = tab_apply1.transform.GetChild(0).gameObject;
                    }
                    else
                    {
                        go = GameObject.Instantiate(tab.gameObject);
                    }
                }
                else if (sub_type == (int)subType.type_apply)
                {
                    if (tab_apply.transform.childCount > 0)
                    {
                        go = tab_apply.transform.GetChild(0).gameObject;
                    }
                    else
                    {
                        go = GameObject.Instantiate(tab.gameObject);
                    }
                }
                else
                {
                    // Nearby rows are always new instances. RefreshlefBtn later parks them in
                    // tab_apply1, because their names contain spr_Black.
                    go = GameObject.Instantiate(tab.gameObject);
                }
                
                go.gameObject.SetActive(true);
                Transform trans = go.transform;
                // Reparenting into the table takes the row out of its pool, so the next
                // GetChild(0) returns a different row.
                trans.parent = table.transform;
                trans.localPosition = new Vector3(start_x, -start_y - i * dis_y, 0f);
                trans.localScale = Vector3.one;

                BYGameFriend friend = friendlist[i];

                UILabel name_lab = go.transform.FindChild("name_lab").GetComponent<UILabel>();
                name_lab.text = friend.nickName;
                GameTools.SetLabText_LimitW(name_lab, 150f, 120f);
                UITexture head_tex = trans.FindChild("head_sprBg/head_tex").GetComponent<UITexture>(); 
                GameObject headMaskObj = trans.FindChild("head_sprBg/head_Mask").gameObject;
                CPrint.printString("头像地址：" + friend.headIconUrl);
                head_tex.mainTexture = default_Texture;
                FriendManage.DownloadFriendHead(friend.headIconUrl, null, head_tex, null);              
                if (sub_type != (int)subType.type_apply)
                {
                    UILabel vipLab = trans.FindChild("Lv_spr/lv_lab").GetComponent<UILabel>();
                    vipLab.text = "LV." + friend.lv;
                    UISprite sexSpr = trans.FindChild("spr_sex").GetComponent<UISprite>();

                    if (friend.sex == (int)BY_PlayerNode.enumSex.SEX_FEMALE)
                    {
                        PicLib.SetUISpriteByNum(sexSpr, "by_lobby_rank_female", true);

                    }
                    else
                    {
                        PicLib.SetUISpriteByNum(sexSpr, "by_lobby_rank_male", true);

                    }

                    if (sub_type == (int)subType.type_Weixin || sub_type == (int)subType.type_game)//微信，游戏好友
                    {
                        GameObject btn_chat = trans.FindChild("btn_Chat").gameObject;
                        GameObject btn_delete = trans.FindChild("btn_Delete").gameObject;

                        GameObject btn_give = trans.FindChild("btn_Give").gameObject;
                        GameObject btn_tili = trans.FindChild("btn_Tili").gameObject;

                        UILabel lastTime_lab = trans.FindChild("lab_alert").GetComponent<UILabel>();

                        UISprite spr_tiliBg = btn_tili.transform.FindChild("Background").GetComponent<UISprite>();
                        UISprite spr_yaoqing = btn_tili.transform.FindChild("spr_yq").GetComponent<UISprite>();
                        // The invite sprite starts hidden. It is shown further down only for tab 1
                        // people without a user id who have not been invited within 30 days.
                        spr_yaoqing.gameObject.SetActive(false);
                        spr_tiliBg.gameObject.SetActive(true);


                        btn_chat.SetActive(true);

                        if (!BY_GlobalData.g_bLineVerify)
                        {
                            PicLib.SetUISpriteByNum(spr_yaoqing, "by_hy_yxhy_z", true);
                        }
                        
                         
                        if (isHaveNum(friend.userID))
                        {
                            PicLib.SetUISpriteByNum(spr_tiliBg, "by_hy_yxhy_z2", true);
                        }
                        else
                        {
                            PicLib.SetUISpriteByNum(spr_tiliBg, "by_hy_yxhy_z", true);
                        }

                        lastTime_lab.text = Sdk.Tools.getTimeStr2(BY_GlobalData.GetServerTime() - Sdk.Tools.JavaTimeToUnityTime(friend.time_OnlineTime));

                        int righX = 264;

                        int dis = 75;

                        if (sub_type == (int)subType.type_Weixin)
                        {
                            btn_delete.gameObject.SetActive(false);

                            btn_tili.transform.localPosition = new Vector3(righX, btn_tili.transform.localPosition.y, btn_tili.transform.localPosition.z);
                            btn_give.transform.localPosition = new Vector3(righX - dis, btn_give.transform.localPosition.y, btn_give.transform.localPosition.z);
                            btn_chat.transform.localPosition = new Vector3(righX - dis * 2, btn_chat.transform.localPosition.y, btn_chat.transform.localPosition.z);


                        }
                        else
                        {
                            // People listed in FriendManage.friendArr_LineGameFriend get no delete
                            // button on the game tab.
                            if (FriendManage.friendArr_LineGameFriend.Contains(friend.openId))
                            {
                                btn_delete.gameObject.SetActive(false);
                            }
                            else
                            {
                                btn_delete.gameObject.SetActive(true);
                            }

                            btn_tili.transform.localPosition = new Vector3(righX - dis, btn_tili.transform.localPosition.y, btn_tili.transform.localPosition.z);
                            btn_give.transform.localPosition = new Vector3(righX - dis * 2, btn_give.transform.localPosition.y, btn_give.transform.localPosition.z);

                            btn_chat.transform.localPosition = new Vector3(righX - dis * 3, btn_chat.transform.localPosition.y, btn_chat.transform.localPosition.z);
                            btn_delete.transform.localPosition = new Vector3(righX, btn_chat.transform.localPosition.y, btn_chat.transform.localPosition.z);
                        }

                        AddClick(btn_tili);
                        AddClick(btn_chat);
                        AddClick(btn_delete);
                        AddClick(btn_give);

                        // A user id of 0 or less hides the gift button and turns the tili button
                        // into an invite button, or hides it entirely after an invite within 30
                        // days.
                        if (friend.userID <= 0)
                        {
                            btn_give.SetActive(false);
                            if (IsHaveInvited(friend.openId))
                            {
                                btn_tili.SetActive(false);
                            }
                            else
                            {
                                btn_tili.SetActive(true);
                                spr_tiliBg.gameObject.SetActive(false) ;
                                spr_yaoqing.gameObject.SetActive(true);
                            }
                           
                        }
                        else
                        {
                            btn_give.SetActive(true);
                            btn_tili.SetActive(true);
                            spr_tiliBg.gameObject.SetActive(true);
                            spr_yaoqing.gameObject.SetActive(false);
                        }



                    }
                    else if (sub_type == (int)subType.type_black || sub_type == (int)subType.type_near)//黑名单,附近玩家
                    {
                        GameObject btn_add = trans.FindChild("btn_Add").gameObject;
                        GameObject btn_back = trans.FindChild("btn_Back").gameObject;

                        if (sub_type == (int)subType.type_black)
                        {
                            btn_add.SetActive(false);
                            btn_back.SetActive(true);
                        }
                        else
                        {
                            btn_add.SetActive(true);
                            btn_back.SetActive(false);
                        }
                        AddClick(btn_add);
                        AddClick(btn_back);
                    }
                }
                else //请求添加我为好友界面
                {
                    GameObject btn_agree = trans.FindChild("btn_Agree").gameObject;
                    GameObject btn_refuse = trans.FindChild("btn_Refuse").gameObject;

                    UILabel lab_Info = trans.FindChild("lab_info").GetComponent<UILabel>();
                    UISprite sexSpr = trans.FindChild("spr_sex").GetComponent<UISprite>();

                    if (friend.sex == (int)BY_PlayerNode.enumSex.SEX_FEMALE)
                    {
                        PicLib.SetUISpriteByNum(sexSpr, "by_lobby_rank_female", true);

                    }
                    else
                    {
                        PicLib.SetUISpriteByNum(sexSpr, "by_lobby_rank_male", true);

                    }

                    AddClick(btn_agree);
                    AddClick(btn_refuse);

                    if (friend.message == null)
                    {
                        friend.message = string.Empty;
                    }

                    // Messages longer than ten characters are cut to ten plus "..."; for example,
                    // "abcdefghijkl" becomes "abcdefghij...".
                    if (friend.message.Length > 10)
                    {
                        lab_Info.text = TextLib.GetText("alert_459") + friend.message.Remove(10) + "...";
                    }
                    else
                    {
                        lab_Info.text = TextLib.GetText("alert_459") + friend.message;
                    }
                }

                Link goLink = go.GetComponent<Link>();
                if (goLink == null)
                {
                    go.AddComponent<Link>().LinkObject = friend;
                }
                else
                {
                    goLink.LinkObject = friend;
                }
            }

            isSending = false;
            table.repositionNow = true;

            // Page one springs to the top. A later page springs to y = 180 + 5*103 +
            // (loadTime-1)*1030, so 695 for page two and 1725 for page three.
            if (loadTime == 0)
            {
                SpringPanel.Begin(listView.gameObject, new Vector3(0f, 0f, 0f), 100f);
            }
            else
            {
                SpringPanel.Begin(listView.gameObject, new Vector3(0f, y_scroll + (loadCount - 5) * dis_y + (loadTime - 1) * loadCount * dis_y, 0f), 100f);
            }
            GameTools.SetUIScrollViewScroll(listView, table.transform);
            isLoadOver = true;
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        public override void ShowUI(object objEx)
        {
            // Resets the panel for a fresh open. It fills lefBtnArr, empties the invite list,
            // destroys every row in the table and the pools, clears the shared FriendManage lists
            // and paging counters, and styles tab 1 for the login platform. Except on YYB, it then
            // requests the friend-id list and page 1 of tab 1.
            base.ShowUI(objEx);
            isSending = false;
            
            lefBtnArr[0] = btn_1_weixin;
            lefBtnArr[1] = btn_2_game;
            lefBtnArr[2] = btn_3_black;
            lefBtnArr[3] = btn_4_apply;
            lefBtnArr[4] = btn_5_nearly;

            INvitedIdArr.Clear();
            isLoadOver = true;
            SpringPanel.Begin(listView.gameObject, new Vector3(0f, 0f, 0f), 100f);
            Sdk.Tools.DestroyChild(table.transform);
            Sdk.Tools.DestroyChild(tab_friend.transform);
            Sdk.Tools.DestroyChild(tab_apply.transform);
            Sdk.Tools.DestroyChild(tab_apply1.transform);
            // friendlist still refers to the list of the last shown tab, so this clear empties
            // that list as well.
            friendlist.Clear();
            FriendManage.friendArr_ChannelGameFriend.Clear();
            FriendManage.friendArr_BYGameFriend.Clear();
            FriendManage.friendArr_ApplyFriend.Clear();
            FriendManage.friendArr_BlackFriend.Clear();

            tab_friend.SetActive(false);
            tab_apply.SetActive(false);
            tab_apply1.SetActive(false);
            btn_mask.gameObject.SetActive(false);
            panel_Remove.gameObject.SetActive(false);

            tog_recemassage.gameObject.SetActive(false);
            btn_addfriend.gameObject.SetActive(true);
            tog_position.gameObject.SetActive(false);
            tog_man.gameObject.SetActive(false);
            tog_woman.gameObject.SetActive(false);
            btn_change.gameObject.SetActive(false);
            lab_Tishi.gameObject.SetActive(false);
            sub_type = (int)UI_Friend.subType.type_Weixin;

            default_Texture = spr_Friend.transform.FindChild("head_sprBg/head_tex").GetComponent<UITexture>().mainTexture;
            lab_Clone.gameObject.SetActive(false);
            PlayUIOpenVClose(0, null);
            sub_type = (int)subType.type_Weixin;
            for (int i = 0; i < lefBtnArr.Length; i++)
            {
                UISprite sprite_select = lefBtnArr[i].transform.FindChild("spr_select").GetComponent<UISprite>();
                if (sub_type == i + 1)
                {
                    sprite_select.gameObject.SetActive(true);
                }
                else
                {
                    sprite_select.gameObject.SetActive(false);
                }
            }
            loadTime = 0;
            numBefor = 0;
            // joinWay is reset so that a value left from an earlier apply does not decide the
            // alert in the next apply reply.
            joinWay = -1;
            countRefresh = 0;
            // On YYB, tab 1 has no list: only a notice is shown and no request is sent.
            if (BY_GlobalData.g_pid == (int)EAccountPlatform.YYB + string.Empty)
            {
                lab_Tishi.text = TextLib.GetText("alert_318");
                lab_Tishi.gameObject.SetActive(true);
            }
            else
            {
                UISprite spr = btn_1_weixin.transform.FindChild("spr").GetComponent<UISprite>();
                UISprite spr_font = btn_1_weixin.transform.FindChild("spr_font").GetComponent<UISprite>();

                if (BY_GlobalData.g_pid == (int)EAccountPlatform.QQ + string.Empty)
                {
                    PicLib.SetUISpriteByNum(spr, "by_hy_yq_icon_qqhy");
                    PicLib.SetUISpriteByNum(spr_font, "by_hy_yq_QQHY");

                    btn_5_nearly.gameObject.SetActive(true);
                    btn_3_black.gameObject.SetActive(true);
                    // Tab layout per platform: QQ and WX show all five tabs, with applications at
                    // y -72. LINE and IOS_BY hide the blacklist and nearby tabs, move applications
                    // up to y 12 and load stored invites.
                    btn_4_apply.transform.localPosition = new Vector3(-322, -72,0f) ;
                }
                else if (BY_GlobalData.g_pid == (int)EAccountPlatform.WX + string.Empty)
                {
                    PicLib.SetUISpriteByNum(spr, "by_hy_yq_icon_wxhy");
                    PicLib.SetUISpriteByNum(spr_font, "by_hy_yq_wx1");

                    btn_5_nearly.gameObject.SetActive(true);
                    btn_3_black.gameObject.SetActive(true);
                    btn_4_apply.transform.localPosition = new Vector3(-322, -72, 0f);
                }
                else if (BY_GlobalData.g_pid == (int)EAccountPlatform.LINE + string.Empty)
                {
                    LoadLocalInviteInfo();
                    PicLib.SetUISpriteByNum(spr, "by_hy_yq_icon_qqhy");
                    PicLib.SetUISpriteByNum(spr_font, "by_hy_yq_QQHY");

                    btn_5_nearly.gameObject.SetActive(false);
                    btn_3_black.gameObject.SetActive(false);
                    btn_4_apply.transform.localPosition = new Vector3(-322, 12, 0f);
                    showTime++;
                    if (showTime == 1)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_607"), null, null, false, null, 10, null, 0);
                    }
                   
                }
                else if (BY_GlobalData.g_pid == (int)EAccountPlatform.IOS_BY + string.Empty)
                {
                    LoadLocalInviteInfo();

                    PicLib.SetUISpriteByNum(spr, "by_hy_yq_icon_qqhy");
                    PicLib.SetUISpriteByNum(spr_font, "by_hy_yq_QQHY");

                    btn_5_nearly.gameObject.SetActive(false);
                    btn_3_black.gameObject.SetActive(false);
                    btn_4_apply.transform.localPosition = new Vector3(-322, 12, 0f);
                    showTime++;
                    if (showTime == 1)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_607"), null, null, false, null, 10, null, 0);
                    }

                }

                spr_font.MakePixelPerfect();
                spr.MakePixelPerfect();

                // Requests the gift and friend-id list, then page 1 of tab 1; both replies land in
                // HandleInfoRes.
                SendMsg_GetFriendId();
                SendMsg_GetWeixinOrQQFriend(int.Parse(BY_GlobalData.g_pid), 1);

                FriendManage.LoadLineGameFriends();
            }
        }
        /// <summary>
        /// Set by every SendMsg_ApplyAddFriend call; a value of 0 makes the apply reply show the
        /// alert_328 text.
        /// </summary>
        public static int joinWay = -1;//记录添加方式
        public static void SendMsg_ApplyAddFriend(int playerID, string str_YZ, int way, int pid)
        {
            // Sends an application message for playerID. way is kept in joinWay for the reply, and
            // the tab handlers pass JW_UI for Agree or 2 for Refuse.
            CPrint.printString("SendMsg_AddFriend pid = " + pid);
            sendMsg_Apply msg = new sendMsg_Apply();
            msg.playerID = playerID;
            msg.yanzheng = str_YZ;
            msg.applyway = way;
            joinWay = way;
            msg.pid = pid;
            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_ApplyAddFriend, msg);
        }

        //好友邀请信息
        public static void SendMsg_SendInviteInfo(string friendId)
        {
            // Sends the invite for one openId; the reply's success branch messages friendHandle,
            // so it must still point at that person.
            CPrint.printString("SendMsg_SendInviteInfo friendId = " + friendId);
            sendMsg_SendInviteInfo msg = new sendMsg_SendInviteInfo();
            msg.friendId = friendId;
            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_SendInviteInfo, msg);
        }

        //获取微信好友
        static void SendMsg_GetWeixinOrQQFriend(int pid, int page)
        {
            // Page 1 empties the channel list first, because the reply only appends; later pages
            // add to what is already there.
            CPrint.printString("SendMsg_GetWeixinOrQQFriend page = " + page);
            sendMsg_GetWXOrQQ msg = new sendMsg_GetWXOrQQ();
            CPrint.printString("pid = " + pid);
            msg.pid = pid;
            msg.page = page;
            if (page == 1)
            {
                FriendManage.friendArr_ChannelGameFriend.Clear();
            }
            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_GetWxOrQQfriend, msg);
        }

        //获取好友列表
        public static void SendMsg_GetFriendList(int page, int friendType)
        {
            // friendType 0 asks for applications, 1 for friends and 2 for the blacklist, the same
            // values the reply records carry.
            CPrint.printString("SendMsg_GetFriendList");
            sendMsg_List msg = new sendMsg_List();
            msg.page = page;
            msg.friendType = friendType;//1=正常显示好友，2=黑名单
            searchType = friendType;
            // Page 1 clears all three lists only while the AQ_Friend panel is closed; that panel
            // receives the same reply and lists.
            if (AQ_Friend.self == null && page_black == 1)
            {
                FriendManage.friendArr_BlackFriend.Clear();
                FriendManage.friendArr_BYGameFriend.Clear();
                FriendManage.friendArr_ApplyFriend.Clear();
            }
            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_ChangeFriend_PageSearch, msg);
        }

        //添加好友
        public static void SendMsg_AddFriend(BYGameFriend friend)
        {
            // Sends Akt_CorrelationFriend for the friend's user id and stores the friend in
            // friendHandle, which the reply adds to game friends.
            CPrint.printString("SendMsg_AddFriend");
            sendMsg msg = new sendMsg();
            msg.pid = friend.userID;
            friendHandle = friend;
            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_CorrelationFriend, msg);
        }

        //附近
        public static void SendMsg_Nearly(int pid, string openIDstr)
        {
            // Asks the server about one comma-joined batch of openIds; the reply replaces
            // nearlyList.
            CPrint.printString("SendMsg_Nearly");
            sendMsg_Near msg = new sendMsg_Near();
            msg.pid = pid;
            msg.openIDstr = openIDstr;

            CPrint.printString("openIDstr = "+openIDstr);

            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_Nearly, msg);
        }

        //赠送
        public static void SendMsg_GiveMoney(BYGameFriend friend)
        {
            // Locks clicks with isSending and schedules openSending on the live panel, so self
            // must be set when this is called.
            CPrint.printString("SendMsg_GiveMoney");
            sendMsg msg = new sendMsg();
            msg.pid = friend.userID;

            isSending = true;
            UI_Friend.self.Invoke("openSending", 10);//耗时查询10s    
            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_Present, msg);
            
        }

        public static void SendMsg_GiveMoney(int userId)
        {
            // Sends the same present request without the click lock, for callers that hold only a
            // user id.
            CPrint.printString("SendMsg_GiveMoney");
            sendMsg msg = new sendMsg();
            msg.pid = userId;
            
            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_Present, msg);

        }

        //获取赠送列表
        public static void SendMsg_GetFriendId()
        {
            CPrint.printString("SendMsg_GetFriendId");
            sendMsg_FriendID msg = new sendMsg_FriendID();
            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_PresentList, msg);
        }


        private static void SendLineMessageGiven()
        {
            // Callback of the gift confirm dialog. It messages friendHandle's openId, so
            // friendHandle must not change before the dialog is confirmed.
            LineSdk.SendMessage(friendHandle.openId, TextLib.GetText("alert_353"));
        }

        //好友信息返回
        public static void HandleInfoRes(int byMsgType, byte[] pMsg)
        {
            // Single entry point for every friend reply, routed by byMsgType. List replies are
            // decoded as a fixed-size header followed by mCount fixed-size records. After each
            // record, startIndex is set to header size + (i+1) * record size, so records are read
            // at a fixed stride whatever ToObject advanced.
            CPrint.printWarning(TAG + "byMsgType=" + Sdk.Tools.IntTo0xStr(byMsgType) + ",pMsg=" + pMsg);
            //邀请好友
            if (byMsgType == (int)COMMON_PROTOCOL.Akt_SendInviteInfo)
            {
                if (pMsg == null || pMsg.Length <= 0) return;

                // Invite and present replies go to UI_RankingPanel when this panel is not showing,
                // and are dropped when neither panel is.
                if (self == null || self.gameObject.activeSelf == false)
                {
                    if (UI_RankingPanel.self != null && UI_RankingPanel.self.gameObject.activeSelf)
                    {
                        UI_RankingPanel.HandleInfoRes(pMsg, byMsgType);
                    }
                    return;
                }


                Msg_result_SendInviteInfo msg = XConvert.ToObject<Msg_result_SendInviteInfo>(pMsg);
                CPrint.printString("iResult=" + msg.iResult);
                // On success, Task.AddTaskTimes is called, a LineSdk message goes to friendHandle
                // and a confirmation is shown. Any other result shows the alert_642 text.
                if (msg.iResult == 0)
                {
                    Task.AddTaskTimes(24, 1);
                    LineSdk.SendMessage(friendHandle.openId, TextLib.GetText("alert_624"));
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_623"));
                }
                else
                {
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_642"));
                }
            }
            else if (byMsgType == (int)COMMON_PROTOCOL.Akt_GetWxOrQQfriend)
            {
                if (pMsg == null || pMsg.Length <= 0) return;
                int startIndex = 0;
                Msg_result_WXOrQQ msg = XConvert.ToObject<Msg_result_WXOrQQ>(pMsg, ref startIndex);

                CPrint.printString("iResult=" + msg.iResult);
                // totleCount becomes listCount, the total that OnDragFinished pages against.
                self.listCount = msg.totleCount;
                CPrint.printString("totleCount = " + msg.totleCount);
                CPrint.printString("mCount=" + msg.mCount);
                if (msg.iResult == 0)
                {
                    int headSize = XConvert.GetObjectSize<Msg_result_WXOrQQ>();
                    int loopSize = XConvert.GetObjectSize<FriendObj>();
                    int size = headSize;
                    startIndex = size;
                    for (int i = 0; i < msg.mCount; i++)
                    {

                        FriendObj friendJava = XConvert.ToObject<FriendObj>(pMsg, ref startIndex);
                        BYGameFriend friend = new BYGameFriend();
                        if (byMsgType == (int)COMMON_PROTOCOL.Akt_GetWxOrQQfriend)
                        {
                            friendJava.Print();
                            friend.userID = friendJava.userID;
                            friend.nickName = friendJava.nickName;
                            friend.lv = friendJava.lv;
                            friend.sex = friendJava.sex;
                            friend.openId = friendJava.openId;
                            friend.headIconUrl = friendJava.headiconurl;
                            friend.openId = friendJava.openId.ToString();//唯一标识
                            CPrint.printString("time=" + friendJava.lastTime);
                            friend.time_OnlineTime = Sdk.Tools.str2Long(friendJava.lastTime);
                            // The player's own account is kept out of the channel list.
                            if(friend.userID != BY_GlobalData.m_iUserId)
                            {
                                FriendManage.friendArr_ChannelGameFriend.Add(friend);//把微信返回来的东西存入
                            }
                         
                        }

                        size += loopSize;
                        startIndex = size;
                    }
                    // Redraws only while tab 1 is showing; otherwise the data waits in
                    // FriendManage until that tab is opened.
                    if (self != null && self.gameObject != null && self.gameObject.activeSelf == true && UI_Friend.sub_type == (int)UI_Friend.subType.type_Weixin)
                    {
                        friendlist = FriendManage.friendArr_ChannelGameFriend;

                        self.InitFriendList();
                    }               
                }
            }
            else if (byMsgType == (int)COMMON_PROTOCOL.Akt_Nearly)
            {
                if (pMsg == null || pMsg.Length <= 0) return;
                int startIndex = 0;
                Msg_result msg = XConvert.ToObject<Msg_result>(pMsg, ref startIndex);

                CPrint.printString("iResult=" + msg.iResult);
                CPrint.printString("mCount=" + msg.mCount);
                if (msg.iResult == 0)
                {
                    int headSize = XConvert.GetObjectSize<Msg_result>();
                    int loopSize = XConvert.GetObjectSize<FriendObj>();
                    int size = headSize;
                    startIndex = size;
                    // nearlyList is replaced, not extended. Each batch reply shows only its own
                    // nine or fewer people, minus existing friends.
                    nearlyList.Clear();
                    for (int i = 0; i < msg.mCount; i++)
                    {

                        FriendObj friendJava = XConvert.ToObject<FriendObj>(pMsg, ref startIndex);
                        BYGameFriend friend = new BYGameFriend();

                        friendJava.Print();
                        friend.userID = friendJava.userID;
                        friend.nickName = friendJava.nickName;
                        friend.lv = friendJava.lv;
                        friend.sex = friendJava.sex;
                        friend.headIconUrl = friendJava.headiconurl;
                        friend.openId = friendJava.openId.ToString();
                        if (!self.isHaveWeixinFriend(friend))
                        {
                            nearlyList.Add(friend);
                        }

                        size += loopSize;
                        startIndex = size;
                    }

                    self.RefreshlefBtn();
                }
            }
            else if (byMsgType == (int)COMMON_PROTOCOL.Akt_ChangeFriend_PageSearch)
            {
                if (pMsg == null || pMsg.Length <= 0) return;
                int startIndex = 0;
                Msg_result_game msg = XConvert.ToObject<Msg_result_game>(pMsg, ref startIndex);
                CPrint.printString("count =" + msg.count);
                // The total goes to blackCount on the blacklist tab and to listCount otherwise.
                if (sub_type == (int)subType.type_black)
                {
                    self.blackCount = msg.count;
                }
                else if (self != null)
                {
                    self.listCount = msg.count;
                }

                CPrint.printString("iResult=" + msg.iResult);
                CPrint.printString("mCount=" + msg.mCount);
                if (msg.iResult == 0)
                {
                    int headSize = XConvert.GetObjectSize<Msg_result_game>();
                    int loopSize = XConvert.GetObjectSize<FriendObj2>();
                    int size = headSize;
                    startIndex = size;
                    // Page 1 of game friends replaces the list; other pages and other types append
                    // to theirs.
                    if (searchType == 1 && page_black == 1)
                    {
                        if (FriendManage.friendArr_BYGameFriend == null)
                        {
                            FriendManage.friendArr_BYGameFriend = new List<BYGameFriend>();
                        }
                        else
                        {
                            FriendManage.friendArr_BYGameFriend.Clear();
                        }
                    }
                    for (int i = 0; i < msg.mCount; i++)
                    {

                        FriendObj2 friendJava = XConvert.ToObject<FriendObj2>(pMsg, ref startIndex);

                        friendJava.Print();
                        BYGameFriend friend = new BYGameFriend();
                        friend.userID = friendJava.userID;
                        friend.nickName = friendJava.nickName;
                        friend.lv = friendJava.lv;
                        friend.headIconUrl = friendJava.headiconurl;
                        friend.time_OnlineTime = Sdk.Tools.str2Long(friendJava.time);
                        friend.friendType = (BYGameFriend.BYGameFriendType)friendJava.friendType;
                        friend.message = friendJava.message;
                        friend.openId = friendJava.openId;
                        friend.sex = friendJava.sex;

                        // Each record goes to the list matching its friendType, and records of any
                        // other type are dropped.
                        if (friend.friendType == BYGameFriend.BYGameFriendType.Type_Friend)
                        {
                            FriendManage.friendArr_BYGameFriend.Add(friend);
                        }
                        else if (friend.friendType == BYGameFriend.BYGameFriendType.Type_Blacklist)
                        {
                            FriendManage.friendArr_BlackFriend.Add(friend);
                        }
                        else if ((int)friend.friendType == 0)//申请好友是0
                        {
                            CPrint.printString("添加申请张三");

                            FriendManage.friendArr_ApplyFriend.Add(friend);
                        }

                        size += loopSize;
                        startIndex = size;
                    }
                    // When the AQ_Friend panel is open it takes the reply, and this panel is not
                    // redrawn.
                    if (AQ_Friend.self != null && AQ_Friend.self.gameObject && AQ_Friend.self.gameObject.activeSelf)
                    {
                        AQ_Friend.self.CallBack_Send(byMsgType);
                        return;
                    }
                    
                    // Redraws only the tab whose list this reply fills; the tab 1 and nearby lists
                    // are untouched.
                    if (self != null)
                    {
                        if (sub_type == (int)subType.type_black)
                        {
                            friendlist = FriendManage.friendArr_BlackFriend;
                            CPrint.printString("friendCount = " + FriendManage.friendArr_BlackFriend.Count);
                            self.InitFriendList();
                        }
                        else if (sub_type == (int)subType.type_apply)
                        {
                            friendlist = FriendManage.friendArr_ApplyFriend;
                            self.InitFriendList();
                        }
                        else if (sub_type == (int)subType.type_game)
                        {
                            friendlist = FriendManage.friendArr_BYGameFriend;
                            self.InitFriendList();
                        }
                    }

                  
                }
            }
            else if (byMsgType == (int)COMMON_PROTOCOL.Akt_ChangeFriend || byMsgType == (int)COMMON_PROTOCOL.Akt_Operator)
            {
                // Delete and blacklist replies carry no friend, so friendHandle identifies who was
                // removed.
                if (friendHandle != null)
                {
                    if (sub_type == (int)subType.type_apply)
                    {
                        int index = 0;
                        for (int i = 0; i < friendlist.Count; i++)
                        {
                            if (friendHandle.userID == friendlist[i].userID)
                            {
                                index = i;
                                break;
                            }
                        }
                        friendHandle.friendType = BYGameFriend.BYGameFriendType.Type_No;
                        FriendManage.friendArr_BYGameFriend.Remove(friendHandle);
                    }
                    else if (sub_type == (int)subType.type_game)
                    {
                        if (byMsgType == (int)COMMON_PROTOCOL.Akt_ChangeFriend)//好友删除
                        {
                            friendHandle.friendType = BYGameFriend.BYGameFriendType.Type_No;

                            // If the server still holds more friends than are loaded, the current
                            // page's slots are dropped and fetched again so that the next people
                            // move up. For example, with 25 total and ten loaded, deleting one
                            // gives 24 > 9, so page page_black is requested again. With 8 total
                            // and 8 loaded, 7 > 7 fails and the friend is removed locally.
                            self.listCount--;
                            if (self.listCount > FriendManage.friendArr_BYGameFriend.Count - 1)
                            {
                                for (int i = 0; i < self.loadCount; i++)
                                {
                                    CPrint.printString("黑名单 i=" + i + ",数量count = " + FriendManage.friendArr_BYGameFriend.Count);
                                    if (FriendManage.friendArr_BYGameFriend[loadTime * self.loadCount] != null)
                                    {
                                        FriendManage.friendArr_BYGameFriend.RemoveAt(loadTime * self.loadCount);
                                        Transform trans0 = self.table.transform.GetChild(0);
                                        trans0.parent = self.tab_friend.transform;
                                    }
                                }
                                SendMsg_GetFriendList(page_black, 1);
                            }
                            else
                            {
                                FriendManage.friendArr_BYGameFriend.Remove(friendHandle);
                                self.RefreshList();
                            }

                        }
                        else if (byMsgType == (int)COMMON_PROTOCOL.Akt_Operator)//游戏中拉黑了
                        {
                            // Blacklisting from the game tab also puts the person on the local
                            // blacklist and adjusts both totals, then applies the same
                            // refetch-or-remove choice.
                            FriendManage.friendArr_BlackFriend.Add(friendHandle);
                            self.blackCount++;
                            self.listCount--;
                            CPrint.printString("self.listCount = " + self.listCount + "==>FriendManage.friendArr_BYGameFriend.Count = " + FriendManage.friendArr_BYGameFriend.Count);
                            if (self.listCount > FriendManage.friendArr_BYGameFriend.Count - 1)
                            {
                                for (int i = 0; i < self.loadCount - 1; i++)
                                {
                                    CPrint.printString("本地好友 i=" + i + ",数量count = " + FriendManage.friendArr_BYGameFriend.Count);
                                    if (FriendManage.friendArr_BYGameFriend[loadTime * self.loadCount] != null)
                                    {
                                        FriendManage.friendArr_BYGameFriend.RemoveAt(loadTime * self.loadCount);
                                        Transform trans0 = self.table.transform.GetChild(0);
                                        trans0.parent = self.tab_friend.transform;
                                    }
                                }
                                SendMsg_GetFriendList(page_black, 1);
                            }
                            else
                            {
                                FriendManage.friendArr_BYGameFriend.Remove(friendHandle);
                                self.RefreshList();
                            }

                        }

                    }
                    else if (sub_type == (int)subType.type_black)//黑名单界面移除
                    {

                        // Removal from the blacklist makes the same choice, comparing blackCount
                        // with friendArr_BlackFriend.
                        friendHandle.friendType = BYGameFriend.BYGameFriendType.Type_No;
                        self.blackCount--;
                        CPrint.printString("self.blackCount = " + self.blackCount + "==>FriendManage.friendArr_BlackFriend.Count = " + FriendManage.friendArr_BlackFriend.Count);
                        if (self.blackCount > FriendManage.friendArr_BlackFriend.Count - 1)
                        {
                            
                            for (int i = 0; i < self.loadCount - 1; i++)
                            {
                                CPrint.printString("黑名单 i=" + i + ",数量count = " + FriendManage.friendArr_BlackFriend.Count);
                                if (FriendManage.friendArr_BlackFriend[loadTime * self.loadCount] != null)
                                {
                                    FriendManage.friendArr_BlackFriend.RemoveAt(loadTime * self.loadCount);
                                    Transform trans0 = self.table.transform.GetChild(0);
                                    trans0.parent = self.tab_apply1.transform;
                                }
                            }
                                SendMsg_GetFriendList(page_black, 2);
                        }
                        else
                        {
                            FriendManage.friendArr_BlackFriend.Remove(friendHandle);
                            self.RefreshList();
                        }

                    }
                
                }
            }
            else if (byMsgType == (int)COMMON_PROTOCOL.Akt_CorrelationFriend)
            {
                // Add reply after a gift attempt. isFromSend opens the transfer panel when the VIP
                // level reaches the limit, and isFromJinbi sends the pending gift. Each flag is
                // cleared once handled.
                if (isFromSend)
                {
                    BY_LbPlayerNode player = GDUtil.myPlay as BY_LbPlayerNode;
                    int vipLv = BY_VipProfiles.GetVipLevel(player.m_iTotalInfullNum );
                    
                    if (vipLv < BY_GlobalData.presentLimitVipLv)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_330", BY_GlobalData.presentLimitVipLv), string.Empty, null, false, null, 10, null, false);
                    }
                    else
                    {
                        int[] values = new int[2]
			            {
                            (int)UI_Transfer_panel.enumTranerPanelType.Present,
				            friendHandle.userID
			            };
                        UIManager.OpenUI("113", values);
                    }
                    isFromSend = false;
                }

                if (isFromJinbi)
                {
                    SendMsg_GiveMoney(friendHandle);
                    isFromJinbi = false;

                }
               
                // On the applications tab, the friend is marked as a friend and the tab is
                // rebuilt. On other tabs the friend joins the game list and friendIDArr, so later
                // gifts skip the add step.
                if (sub_type == (int)subType.type_apply)
                {
                     if (friendHandle != null)
                    {
                        int index = 0;
                        for (int i = 0; i < friendlist.Count; i++)
                        {
                            if (friendHandle.userID == friendlist[i].userID)
                            {
                                index = i;
                                break;
                            }
                        }
                        friendHandle.friendType = BYGameFriend.BYGameFriendType.Type_Friend;
                       
                        self.RefreshlefBtn();
                    }
                }
                else
                {
                    friendHandle.friendType = BYGameFriend.BYGameFriendType.Type_Friend;
                    FriendManage.friendArr_BYGameFriend.Add(friendHandle);
                    friendIDArr.Add(friendHandle.userID);
                }
            }
            else if (byMsgType == (int)COMMON_PROTOCOL.Akt_ApplyAddFriend)
            {
                if (joinWay == 0)
                {
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_328"));
                } 

                if (sub_type == (int)subType.type_apply)//请求界面点击头像添加
                {
                    // While UI_Friend_SceondInfoUI is open, the reply belongs to it. A recommended
                    // add is removed from its list, that panel redraws, and this panel is left
                    // alone.
                    if (UI_Friend_SceondInfoUI.self != null && UI_Friend_SceondInfoUI.self.gameObject != null && UI_Friend_SceondInfoUI.self.gameObject.activeSelf)
                    {
                        if (UI_Friend_SceondInfoUI.isRecomAdd)
                        {
                            if (UI_Friend_SceondInfoUI.self != null && UI_Friend_SceondInfoUI.self.gameObject.activeSelf)
                            {
                                UI_Friend_SceondInfoUI.recommenlist.Remove(UI_Friend_SceondInfoUI.friend_Add);
                                UI_Friend_SceondInfoUI.self.initRecomList();
                            }
                        }
                        return;
                    }

                    // Agreeing moves the applicant into game friends and friendIDArr. Agreeing and
                    // refusing both lower the application total by one before the same
                    // refetch-or-remove choice used for deletions.
                    if (applyHandle == 1)
                    {
                        FriendManage.friendArr_BYGameFriend.Add(friendHandle);
                        friendIDArr.Add(friendHandle.userID);
                        self.listCount -= 1;
                    }
                    else if (applyHandle == 2)//拒绝
                    {
                        self.listCount -= 1;
                    }
                
                    if (self.listCount > FriendManage.friendArr_ApplyFriend.Count - 1)
                    {
                       
                        for (int i = 0; i < self.loadCount - 1; i++)
                        {
                            CPrint.printString("黑名单 i=" + i + ",数量count = " + FriendManage.friendArr_ApplyFriend.Count);
                            if (FriendManage.friendArr_ApplyFriend[loadTime * self.loadCount] != null)
                            {
                                FriendManage.friendArr_ApplyFriend.RemoveAt(loadTime * self.loadCount);
                                Transform trans0 = self.table.transform.GetChild(0);
                                trans0.parent = self.tab_apply.transform;
                            }
                        }
                        SendMsg_GetFriendList(page_black, 0);
                    }
                    else
                    {
                        FriendManage.friendArr_ApplyFriend.Remove(friendHandle);
                        self.RefreshList();
                    }

                   
                }
                else if (sub_type == (int)subType.type_near)
                {
                    self.RefreshlefBtn();
                }
                else if (sub_type == (int)subType.type_Weixin || sub_type == (int)subType.type_game)
                {
                    if (UI_Friend_SceondInfoUI.self != null && UI_Friend_SceondInfoUI.self.gameObject != null && UI_Friend_SceondInfoUI.self.gameObject.activeSelf)
                    {
                        if (UI_Friend_SceondInfoUI.isRecomAdd)
                        {
                            if (UI_Friend_SceondInfoUI.self != null && UI_Friend_SceondInfoUI.self.gameObject.activeSelf)
                            {
                                UI_Friend_SceondInfoUI.recommenlist.Remove(UI_Friend_SceondInfoUI.friend_Add);
                                UI_Friend_SceondInfoUI.self.initRecomList();
                            }
                        }
                    }
                }
            }
            //赠送
            else if (byMsgType == (int)(COMMON_PROTOCOL.Akt_Present))
            {
                if (pMsg == null || pMsg.Length <= 0) return;

                if (self == null || self.gameObject.activeSelf == false)
                {
                    if (UI_RankingPanel.self != null && UI_RankingPanel.self.gameObject.activeSelf)
                    {
                        UI_RankingPanel.HandleInfoRes(pMsg, byMsgType);
                    }
                    return;
                }
                
                // Records the gift locally and in storage, then gives the pressed button the
                // given-state sprite.
                UI_Friend.SetGiveInfo(friendHandle.userID);
                UISprite btnBg
                = go_Btn.transform.FindChild("Background").GetComponent<UISprite>();
                PicLib.SetUISpriteByNum(btnBg, "by_hy_yxhy_z2", true);                          
                
                // Tab 1 reuses the remove panel as a send and cancel prompt. Elsewhere, a person
                // with an openId is offered a LineSdk message unless g_bLineVerify is set.
                if (sub_type == (int)subType.type_Weixin)
                {
                    self.lab_msg.text = TextLib.GetText("alert_321");
                    self.panel_Remove.gameObject.SetActive(true);
                    self.btn_SCclose.gameObject.SetActive(false);
                    self.btn_delete.gameObject.SetActive(false);
                    self.btn_lahei.gameObject.SetActive(false);
                    self.btn_send.gameObject.SetActive(true);
                    self.btn_cancle.gameObject.SetActive(true);
                }
                else 
                {                  
                    if (BY_GlobalData.g_bLineVerify || string.IsNullOrEmpty(friendHandle.openId))
                    {
                        InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_355"));
                    }
                    else
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_676"), TextLib.GetText("alert_035"), SendLineMessageGiven, true, null, 0, null,0);
                    }
                }

                isSending = false;
            }
            else if (byMsgType == (int)COMMON_PROTOCOL.Akt_PresentList)
            {
                if (pMsg == null || pMsg.Length <= 0) return;
                int startIndex = 0;
                Msg_result_FriendID msg = XConvert.ToObject<Msg_result_FriendID>(pMsg, ref startIndex);
 
                CPrint.printString("countGive=" + msg.countGive);
                CPrint.printString("countReceive=" + msg.countReceive);
                CPrint.printString("strUserID=" + msg.strUserID);
                CPrint.printString("iResult=" + msg.iResult);
                CPrint.printString("mCount=" + msg.mCount);

                // Gift ids are replaced by the server's comma list and saved. A null list leaves
                // both the text and the list empty.
                GiveIdArr.Clear();
                if (msg.strUserID == null)
                {
                    userIDArr = string.Empty;
                    GiveIdArr = new List<int>();
                }
                else
                {
                    userIDArr = msg.strUserID;
                    int[] arr = Sdk.Tools.splitStrToIntArr(msg.strUserID, ",");
                    for (int i = 0; i < arr.Length; i++)
                    {
                        GiveIdArr.Add(arr[i]);
                    }
                    FriendManage.SaveGiveInfo(userIDArr);
                    Debug.LogError("GiveIdArr = " + GiveIdArr.Count);
                }
                if (msg.iResult == 0)
                {
                    int headSize = XConvert.GetObjectSize<Msg_result_FriendID>();
                    int loopSize = XConvert.GetObjectSize<friendID>();
                    int size = headSize;
                    startIndex = size;
                    // Friend ids fill both BY_GlobalData.friendIDList and friendIDArr, replacing
                    // their old contents.
                    if (BY_GlobalData.friendIDList == null)
                    {
                        BY_GlobalData.friendIDList = new List<int>();
                    }
                    else
                    { 
                        BY_GlobalData.friendIDList.Clear();
                    }
                    friendIDArr.Clear();
                    for (int i = 0; i < msg.mCount; i++)
                    {
                        friendID message = XConvert.ToObject<friendID>(pMsg, ref startIndex);
                        CPrint.printString("msg.id =" + message.userID);
                        BY_GlobalData.friendIDList.Add(message.userID);
                        friendIDArr.Add(message.userID);
                        size += loopSize;
                        startIndex = size;
                    }
                }
            }
        }


        /// <summary>
        /// 删除好友
        /// </summary>
        public static void SendMsg_RemoveFriend(byte msgType, BYGameFriend friend)
        {
            // msgType is the protocol byte sent. friendHandle is set so that the reply, which
            // carries no friend, knows whom it concerns.
            CPrint.printString("SendMsg_RemoveFriend");
            sendMsg msg = new sendMsg();
            msg.pid = friend.userID;
            friendHandle = friend;
            BY_LbHttpMsgReq.HttpSendMsg(msgType, msg);
        }

        /// <summary>
        /// 拉黑
        /// </summary>
        public static void SendMsg_BlackList(BYGameFriend friend)
        {
            // Sends Akt_Operator; its reply is handled in the same branch as Akt_ChangeFriend.
            CPrint.printString("SendMsg_OperatorFriend");
            sendMsg msg = new sendMsg();
            msg.pid = friend.userID;
            friendHandle = friend;
            BY_LbHttpMsgReq.HttpSendMsg((byte)COMMON_PROTOCOL.Akt_Operator, msg);
        }

        #region 结构体
        /// <summary>
        /// Request layouts: each request class starts with an LBMsgHeadDef header, followed by its
        /// fields in declaration order, which Sequential layout keeps.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        class sendMsg
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int pid;
        }

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_FriendList
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_List
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int page;
            public int friendType;//1=正常显示好友，2=黑名单
        }

      [StructLayout(LayoutKind.Sequential)]
        class sendMsg_Near
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int pid;
            [MyAttribute(400)]
            public string openIDstr;
        }

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_Apply
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int playerID;
            [MyAttribute(40)]
            public string yanzheng;//验证信息
            public int applyway;
            public int pid;
        }

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_GetWXOrQQ
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int pid;
            /// <summary>
            /// page starts at 1; page 1 also clears the local channel list in the sender.
            /// </summary>
            public int page;//20每页
        }

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_SendInviteInfo
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();

            [MyAttribute(60)]
            public string friendId;
        }

        [StructLayout(LayoutKind.Sequential)]
        class sendMsg_FriendID
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }


      /// <summary>
      /// Reply headers carry no LBMsgHeadDef. Their size from GetObjectSize marks where the first
      /// record starts.
      /// </summary>
      [StructLayout(LayoutKind.Sequential)]
        class Msg_result
        {
            public int iResult;
            public int mCount;
        }

      /// <summary>
      /// One record of the Akt_PresentList reply, read mCount times after the header.
      /// </summary>
      [StructLayout(LayoutKind.Sequential)]
      public class friendID
      {
          public int userID;
      }

        [StructLayout(LayoutKind.Sequential)]
        class Msg_result_WXOrQQ
        {
            public int iResult;
            /// <summary>
            /// Total across all pages, as opposed to mCount, the number of records in this reply.
            /// </summary>
            public int totleCount;
            public int mCount;
        }

       [StructLayout(LayoutKind.Sequential)]
        class Msg_result_SendInviteInfo
        {
            public int iResult;
        }

        [StructLayout(LayoutKind.Sequential)]
        class Msg_result_game
        {
            public int iResult;
            /// <summary>
            /// count is the list's total on the server, and mCount the number of records in this
            /// reply.
            /// </summary>
            public int count;
            public int mCount;
        }

        [StructLayout(LayoutKind.Sequential)]
        class Msg_result_FriendID
        {
            public int iResult;
            public int countGive;
            public int countReceive;
            /// <summary>
            /// The gift ids as one comma-joined string, parsed by splitStrToIntArr into GiveIdArr.
            /// </summary>
            [MyAttribute(80)]
            public string strUserID;
            public int mCount;
        }


        /// <summary>
        /// Record of the channel and nearby replies; lastTime arrives as text and str2Long turns it
        /// into the long stored on the friend.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class FriendObj//游戏好友
        {
            public int userID;

            [MyAttribute(52)]
            public string openId;

            [MyAttribute(32)]
            public string nickName;

            public int sex;

            [MyAttribute(256)]
            public string headiconurl;//头像url
            public int lv_vip;
            public int lv;
            [MyAttribute(20)]
            public string lastTime;

            public void Print()
            {
                CPrint.printString("UI_Friend userID = " + userID + ",openId = " + openId + ",nickName = " + nickName + ",sex = " + sex + ",headiconurl = " + headiconurl + ",lv_vip = " + lv_vip + ",lv = " + lv + ",lastTime = " + lastTime);
            }
        }

        /// <summary>
        /// Record of the paged friend, blacklist and application replies. Its field order differs
        /// from FriendObj, with friendType, message and openId after the time.
        /// </summary>
        public class FriendObj2//游戏好友
        {
            public int userID;

            [MyAttribute(32)]
            public string nickName;

            public int sex;

            [MyAttribute(256)]
            public string headiconurl;//头像url
            public int lv_vip;
            public int lv;
            [MyAttribute(20)]
            public string time;

            public int friendType; //0=申请好友，1=好友，2=黑名单

            [MyAttribute(40)]
            public string message;//申请留言

            [MyAttribute(52)]
            public string openId;

            public void Print()
            {
                CPrint.printString("UI_Friend userID = " + userID + ",nickName = " + nickName + ",sex = " + sex + ",headiconurl = " + headiconurl + ",lv_vip = " + lv_vip + ",lv = " + lv + ",time = " + time + "friendType = " + friendType + ",message = " + message + ",openId = " + openId);
            }
        }
        #endregion
    }
}
