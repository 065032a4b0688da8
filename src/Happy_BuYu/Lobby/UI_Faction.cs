/*
 * Runs the club lobby panel. ShowUI receives the club id, contribution and position, hides the
 * regular lobby panels, and requests club info, members, friends and rank. It also shows the
 * manager buttons for positions 1 and 2. Clicks open sub-panels by id, send an invite or leave for
 * a game room, and all of them are ignored while the static isSending flag is set. The static
 * HandleInfoRes decodes each reply and pushes the resulting Faction into whichever of the list,
 * rank and this panel are active. A marquee scrolls randomly picked texts leftward through chained
 * Invoke calls.
 */
using System;
using System.Collections.Generic;
using PokerCommon;
using PokerCommon.Util;
using PokerCommon.Model.Msg;
using UnityEngine;
using System.Runtime.InteropServices;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYus.Util;

namespace Happy_BuYu.Lobby
{
    public class UI_Faction : BY_BasePanel
    {
        private const string TAG = "UI_Faction ";

        private const string pfbName = "UI_Faction";

        public UIButton btn_close;
        public UIButton btn_audit;
        public UIButton btn_getwelfare;
        public UIButton btn_member;
        public UIButton btn_rank;
        public UIButton btn_Invite;

        public UILabel lab_Rank;
        public UILabel lab_Rank2;
        public UILabel lab_Rank3;

        public UIButton btn_chat;
        public UIPanel panel_Invite;
        public UIButton btn_InviteClose;
        public UIButton btn_InviteOK;
        public UIInput IDInput;

        public UIButton btn_Task;
        public UIButton btn_Fish;

        public UIButton btn_jianqun;

        public UISprite spr_JQfront;

        public UIButton btn_BuYu;

        public UIButton spr_rank;

        public UIButton btn_Running;

        public UILabel lab_Invite;

        public UISprite tf_top;

        public UILabel lab_ClubName;
        public UILabel lab_ClubID;
        public UILabel lab_MemberCount;

        public UILabel lab_b_viplv_R;

        public UILabel runningPackLlight_lab;
        public UISprite spr_lv;

        public List<string> runningPackLlightInfoArr = new List<string>();
        private List<UILabel> runningPackLlightLabList = new List<UILabel>();
        private List<float> runningPackLlightWList = new List<float>();
        //LED循环跑马灯
        private Vector3 runningPackLlight_labPos = new Vector3(250, -50, 0);
        /// <summary>
        /// Left edge of the marquee: a label is removed once its right end (x plus width) passes
        /// this x.
        /// </summary>
        private float stopX = -362;
        /// <summary>
        /// Container of the marquee labels, taken from the template label's parent in ShowUI; the
        /// marquee methods need ShowUI to have run first.
        /// </summary>
        private GameObject runningPackLlight_o;
        private Transform runningPackLlight_tm;

        #region 全局变量
        /// <summary>
        /// Set from data[0] in ShowUI and read by the static reply handler when it requests the
        /// apply list.
        /// </summary>
        public static int clubID = 0;
        int myContribution = 0;
        int clubDayContribution = 0;
        public static int position; //1，2有权限修改入会，拒绝申请  3，4只能退会  5不在公会里面
        public static int clubRank = 0;
        #endregion

        public static bool isFromClub = false;
        private Transform btn_di;

        public static bool isSending = false;

        /// <summary>
        /// Live instance used by the static handlers; DestroyUI resets it to null so those handlers
        /// skip this panel after it is gone.
        /// </summary>
        public static UI_Faction self = null;

        public UISprite spr_chat_point;

        /// <summary>
        /// Club id of the most recent search; the reply handler builds its Faction with this id, so
        /// a reply is tied to whichever search was sent last.
        /// </summary>
        public static int searchID = 0;

        /// <summary>
        /// Cleared on every ShowUI just before the member list is requested again.
        /// </summary>
        public List<string> memberName = new List<string>();
        #region 系统函数
        public override void Awake()
        {
            // Set before base.Awake so the static reference is ready as early as possible.
            self = this;

            base.Awake();
            lab_Invite.text = TextLib.GetText("alert_533");
            IDInput.transform.FindChild("Label").GetComponent<UILabel>().text = TextLib.GetText("alert_386");
            GameTools.SetPicUISprite(btn_member.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_btn_xx_title");
            GameTools.SetPicUISprite(btn_rank.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_btn_phb_title2");
            GameTools.SetPicUISprite(btn_Task.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_btn_rw_title");
            GameTools.SetPicUISprite(btn_Fish.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_btn_yc_title");
            GameTools.SetPicUISprite(btn_Invite.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_btn_yq");
            GameTools.SetPicUISprite(btn_audit.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_btn_gl");
            GameTools.SetPicUISprite(btn_chat.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_btn_lyb");
            GameTools.SetPicUISprite(btn_audit.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_btn_gl");
            GameTools.SetPicUISprite(btn_getwelfare.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_btn_qhb_title");
            GameTools.SetPicUISprite(spr_rank.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_pm");
            GameTools.SetPicUISprite(tf_top.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_lobby_title");
            GameTools.SetPicUISprite(btn_InviteOK.transform.FindChild("spr_front").GetComponent<UISprite>(), "zs_ui_queding");
            PicLib.SetUISpriteByNum(spr_JQfront, "by_jlb_lobby_btn_jq", true);

            GameTools.SetPicUISprite(btn_BuYu.transform.FindChild("spr_front").GetComponent<UISprite>(), "by_jlb_xm_jryc");
        }

        public override void Start()
        {
            base.Start();
        }

        protected override void OnClick(GameObject go)
        {
            CPrint.printString(TAG + "OnClick() go=" + go.name + ",isSending=" + isSending);
            // A pending request blocks every button on the panel; ShowUI resets the flag to false.
            if (isSending)
            {
                return;
            }


            if (go == btn_close.gameObject)
            {
                // Restores the lobby panels hidden by ShowUI before the closing animation plays.
                ExitClubUI();
                PlayUIOpenVClose(1, "Close");
            }
            else if (go == btn_audit.gameObject)
            {
                UIManager.OpenUI("179", null, 0f, 0f);
            }
            else if (go == btn_getwelfare.gameObject)
            {
                UIManager.OpenUI("186", null, 0f, 0f);
            }
            else if (go == btn_member.gameObject)
            {
                UIManager.OpenUI("176", null, 0f, 0f);
            }
            else if ((go == btn_rank.gameObject) || (go == spr_rank.gameObject))
            {
                UIManager.OpenUI("177", null, 0f, 0f);
            }
            else if (go == btn_Task.gameObject)
            {
                // The task, fish and group buttons all send the same inside message with the same
                // text.
                InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
            }
            else if (go == btn_Fish.gameObject)
            {
                InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
            }
            else if (go == btn_jianqun.gameObject)
            {
                InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
            }
            else if (go == btn_chat.gameObject)
            {
                UIManager.OpenUI("195", null, 0f, 0f);
            }
            else if (go == btn_Invite.gameObject)
            {
                panel_Invite.gameObject.SetActive(true);
                // Clears any ID left over from an earlier invite each time the panel opens.
                IDInput.value = string.Empty;
            }
            else if (go == btn_InviteClose.gameObject)
            {
                panel_Invite.gameObject.SetActive(false);
            }
            else if (go == btn_InviteOK.gameObject)
            {
                if (string.IsNullOrEmpty(IDInput.value))
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_386"), null, null);
                    return;
                }
                else
                {
                    // Only all-digit input reaches Convert.ToInt32. The invite panel stays open
                    // until a successful type 148 reply closes it.
                    if (Sdk.Tools.checkAllNumber(IDInput.value))
                    {

                        SendMsg_Invite(Convert.ToInt32(IDInput.value));
                    }
                    else
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_377"), null, null);
                        return;
                    }
                }

            }
            else if (go == btn_Running.gameObject)
            {
                UIManager.OpenUI("187", null, 0f, 0f);
            }
            else if (go == btn_BuYu.gameObject)
            {
                // Clears the club-UI flag that ShowUI set, before the game record is sent and the
                // room is entered.
                BY_AlertPanel.m_instance.isInClubUI = false;//进入游戏换背景
                BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId, 132, TAG + TextLib.GetText("alert_242"));
                BY_LbChooseScenePanel.self.GotoRoom_GoPlay(true);
            }

        }
        #endregion

        #region 界面函数
        public override void HideUI()
        {
            base.HideUI();
        }

        public void Close()
        {
            // Brings back the lobby panels and clears the club background flag before this panel
            // is destroyed.
            ExitClubUI();
            BY_AlertPanel.m_instance.isInClubUI = false;//刚进入游戏，需要出入换背景
            DestroyUI();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            // Drops the static reference so reply handlers that check self for null stop updating
            // a destroyed panel.
            self = null;
        }

        public void StartRunningPackLlight()
        {
            // Nothing is scheduled when there is no text, so AddRunningPackLlightToList never
            // picks from an empty list on this path.
            if ((runningPackLlightInfoArr == null) || (runningPackLlightInfoArr.Count <= 0))
            {
                return;
            }
            // The first label appears two seconds later; after that, the loop in
            // MoveRunningPackLlight keeps adding labels.
            Invoke("AddRunningPackLlightToList", 2);
        }

        public void ExitClubUI()//退出入会界面
        {
            UI_Lb_Bottom.self.ShowUI(null);
            UI_ModeSelect.self.ShowUI(null);
            UI_LbBg.self.gameObject.SetActive(true);
            // When no mode was chosen, it falls back to the copy-map mode so BackToModeSelect has
            // a mode to return to.
            if (UI_ModeSelect.index_ModeSelected == UI_ModeSelect.ModeIndex.Index_GameNull)
            {
                UI_ModeSelect.index_ModeSelected = UI_ModeSelect.ModeIndex.Index_CopyMap;
            }
            UI_ModeSelect.BackToModeSelect();
            UI_Lb_Top.self.ShowUI(null);
            // The ranking panel may not exist yet, so it is reactivated only when present.
            if (UI_RankingPanel.self != null)
            {
                UI_RankingPanel.self.gameObject.SetActive(true);//包厢界面排行
            }
        }

        public void RefreshClubInfo()
        {
            lab_ClubName.text = BY_GlobalData.club_Self.name_Club;
            lab_b_viplv_R.text = BY_GlobalData.club_Self.lv.ToString();
            lab_ClubID.text = TextLib.GetText("alert_573") + BY_GlobalData.club_Self.id;
            // Shows the name followed by current members over the cap for the club's level. For
            // example, 12 members at a level with a cap of 20 gives "Name(12/20)".
            lab_MemberCount.text = BY_GlobalData.club_Self.name_Club + "(" + BY_GlobalData.club_Self.memberCount + "/" + FactionData.GetFactionDataByLv(BY_GlobalData.club_Self.lv).memberCount + ")";
        }

        /// <summary>
        /// Clones the template label at the spawn point, fills it with a random text and queues it
        /// together with its measured width.
        /// </summary>
        private void AddRunningPackLlightToList()
        {
            // Random.Range with int bounds excludes the upper bound, so the index stays within
            // 0..Count-1.
            int index = UnityEngine.Random.Range(0, runningPackLlightInfoArr.Count);
            UILabel lab = Instantiate(runningPackLlight_lab);
            lab.transform.parent = runningPackLlight_tm;
            lab.transform.localPosition = runningPackLlight_labPos;
            lab.transform.localScale = Vector3.one;
            lab.text = runningPackLlightInfoArr[index];
            runningPackLlightLabList.Add(lab);
            // Measured after the text and a unit scale are set, so the stored width matches what
            // will be drawn; the width list stays index-aligned with the label list.
            runningPackLlightWList.Add(GetUILabelWH(lab).x);

            // Only the first queued label starts playback; later labels wait until the labels
            // ahead of them have scrolled off.
            if (runningPackLlightLabList.Count == 1)
            {
                // Cancels a pending hide so it cannot blank the strip that is being shown again.
                CancelInvoke("HideBg");
                runningPackLlight_o.SetActive(true);
                PlayRunningPackLlight();
            }
        }

        /// <summary>
        /// 跑马灯效果
        /// </summary>
        private void PlayRunningPackLlight()
        {
            if (runningPackLlightLabList.Count <= 0)
            {
                return;
            }
            Invoke("MoveRunningPackLlight", 0.01f);
        }

        /// <summary>
        /// Moves the front label 2 units left per step until its right end passes stopX. For
        /// example, a 300-wide label starting at x 250 is removed after 457 steps, when 250 - 914 +
        /// 300 = -364 &lt; -362.
        /// </summary>
        private void MoveRunningPackLlight()
        {
            UILabel lab = runningPackLlightLabList[0];
            Transform labtf = lab.transform;
            btn_Running.gameObject.SetActive(true);
            labtf.gameObject.SetActive(true);
            float labw = runningPackLlightWList[0];
            if (labtf.localPosition.x + labw < stopX)
            {
                // The label and its width are removed together so the two lists stay aligned.
                runningPackLlightLabList.RemoveAt(0);
                runningPackLlightWList.RemoveAt(0);
                DestroyImmediate(lab.gameObject);
                if (runningPackLlightLabList.Count <= 0)
                {
                    // When the queue is empty, the strip hides after 2 seconds and a new label is
                    // added after 5, so the marquee loops for as long as the panel is alive.
                    Invoke("HideBg", 2);
                    Invoke("AddRunningPackLlightToList", 5);
                }
                else
                {
                    // Moves on to the next queued label, which starts from its own spawn position.
                    Invoke("PlayRunningPackLlight", 0.01f);
                }
            }
            else
            {
                labtf.localPosition = new Vector3(labtf.localPosition.x - 2, labtf.localPosition.y, labtf.localPosition.z);
                Invoke("MoveRunningPackLlight", 0.01f);
            }
        }

        public void CancleRunning()
        {
            // The marquee's pending steps stop with it, so none reads the emptied lists.
            CancelInvoke();
            // Only the front label is destroyed here; Clear then empties the label list.
            if ((runningPackLlightLabList != null) && (runningPackLlightLabList.Count > 0))
            {
                UILabel lab = runningPackLlightLabList[0];
                runningPackLlightWList.RemoveAt(0);
                DestroyImmediate(lab.gameObject);
            }
            btn_Running.gameObject.SetActive(false);
            runningPackLlightLabList.Clear();
        }

        private void HideBg()
        {
            runningPackLlight_o.SetActive(false);
            btn_Running.gameObject.SetActive(false);
        }

        /// <summary>
        /// 获取Label宽高
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        public static Vector2 GetUILabelWH(UILabel label)
        {
            // A null label measures as zero size.
            if (label == null)
            {
                return new Vector2(0, 0);
            }
            Vector2 v = label.printedSize;
            // Scales NGUI's printed size by the local scale. For example, a printed size of (200,
            // 30) at scale (1, 1) gives (200, 30), and at scale (0.5, 1) gives (100, 30).
            float w = v.x * label.transform.localScale.x;
            float h = v.y * label.transform.localScale.y;
            return new Vector2(w, h);
        }

        private UIButton[] btnArr_Mode = new UIButton[4];
        /// <summary>
        /// 抓鱼 待捕鱼 刷新置灰 更改按钮Sprite 点击无响应 
        /// </summary>
        public bool[] modeLockState = { false, false, true, true };

        public override void ShowUI(System.Object objEx)
        {
            base.ShowUI(objEx);
            isSending = false;
            btn_Running.gameObject.SetActive(false);
            // These container references are looked up here, so the marquee methods depend on
            // ShowUI having run.
            runningPackLlight_tm = runningPackLlight_lab.gameObject.transform.parent;
            runningPackLlight_o = runningPackLlight_tm.gameObject;
            // One depth above this panel, so the marquee draws on top of it.
            runningPackLlight_tm.GetComponent<UIPanel>().depth = base.gameObject.GetComponent<UIPanel>().depth + 1;
            BY_AlertPanel.m_instance.isInClubUI = true;

            btnArr_Mode[0] = btn_member;
            btnArr_Mode[1] = btn_rank;
            btnArr_Mode[2] = btn_Task;
            btnArr_Mode[3] = btn_Fish;
            SetModeLockState();
            btn_audit.transform.FindChild("spr_point").gameObject.SetActive(false);
            // objEx must be an int array with at least three entries: [0] club id, [1] own
            // contribution, [2] position.
            int[] data = (int[])objEx;
            myContribution = data[1];
            clubID = data[0];
            BY_GlobalData.clubId_Self = data[0];
            // Sent before position is stored; the reply is handled asynchronously in
            // HandleInfoRes.
            SenMsg_Search(data[0]);
            position = data[2];
            panel_Invite.gameObject.SetActive(false);
            // Positions 1 and 2 get the audit and invite buttons, and the chat button moves to x
            // -414. Other positions hide both, and chat sits at x -530.
            if (position == 2 || position == 1)
            {
                btn_chat.transform.localPosition = new Vector3(-414f, 105, 0);
                btn_audit.gameObject.SetActive(true);
                btn_Invite.gameObject.SetActive(true);


            }
            else
            {
                btn_chat.transform.localPosition = new Vector3(-530f, 105, 0);
                btn_audit.gameObject.SetActive(false);
                btn_Invite.gameObject.SetActive(false);
            }
            memberName.Clear();
            UI_FactionMember.SendMsg_GetMemberList(clubID, true);

            UI_Friend.SendMsg_GetFriendId();
            UI_FactionRank.SendMsg_GetClubRank(1);
            PlayUIOpenVClose(0);

            UI_RunningPackLlight.self.gameObject.SetActive(false);
            UI_LbBg.self.gameObject.SetActive(false);
            if (UI_Bag.self != null)
            {
                UI_Bag.self.HideUI();
            }
            UI_ModeSelect.self.HideUI();
            if (UI_RankingPanel.self != null)
            {
                UI_RankingPanel.self.HideUI();
            }

            if (BY_LbIslandPanel.instance != null)
            {
                BY_LbIslandPanel.instance.m_goIsland.gameObject.SetActive(false);
            }
            SetFactionChatRedPoint();
        }

        /// <summary>
        /// 设置是否显示
        /// </summary>
        private void SetModeLockState()
        {
            for (int i = 0; i < btnArr_Mode.Length; i++)
            {
                UIButton btn = btnArr_Mode[i];
                // Includes inactive children because of the true argument.
                UISprite[] sprArr = btn.GetComponentsInChildren<UISprite>(true);
                Transform tf = btn.transform.FindChild("spr_lock");
                if (sprArr == null) continue;
                bool isShow = modeLockState[i];

                // A false entry only hides the lock child; it does not re-enable a button that an
                // earlier call disabled.
                if (isShow)
                {
                    GameTools.ButtonIsDisable(btn, true, "spr_lock");
                }
                if (null != tf)
                {
                    tf.gameObject.SetActive(isShow);
                }
            }
        }

        #region 设置俱乐部聊天红点显示
        public void SetFactionChatRedPoint()
        {
            // Mirrors the static flag kept by the club chat panel, so the red point matches it
            // whenever this is called.
            spr_chat_point.gameObject.SetActive(UI_FactionChat.isShowRedPoint);
        }
        #endregion

        #endregion

        #region 发消息
        public static void SenMsg_Search(int clubId)
        {
            CPrint.printString(TAG + "SenMsg_Creat");
            sendMsg sendMsg = new sendMsg();
            sendMsg.clubId = clubId;
            // Stored so the reply handler can build the Faction with this id.
            searchID = clubId;
            // The reply to message type 130 comes back through HandleInfoRes.
            BY_LbHttpMsgReq.HttpSendMsg((byte)130, sendMsg);
        }


        private void SendMsg_Invite(int inviteID)
        {
            CPrint.printString(TAG + "SendMsg_Invite");
            sendMsg_Invite sendMsg = new sendMsg_Invite();
            sendMsg.inviteID = inviteID;

            BY_LbHttpMsgReq.HttpSendMsg((byte)148, sendMsg);
        }
        #endregion
        #region 收消息
        public static void HandleInfoRes(int byMsgType, byte[] pMsg)
        {
            // Empty or missing replies are dropped before any decoding.
            if (pMsg == null || pMsg.Length <= 0)
            {
                return;
            }

            int iOffset = 0;
            // Every reply starts with a result header; the body is processed only when iResult is
            // 0.
            Msg_result result = PokerUtil.XConvert.ToObject<Msg_result>(pMsg, ref iOffset);
            if (result.iResult == 0)
            {
                if (byMsgType == 130)
                {//搜索
                    int headlen = PokerUtil.XConvert.GetObjectSize<Msg_result>();
                    int bodylen = PokerUtil.XConvert.GetObjectSize<clubInfo>();
                    // The club record starts directly after the result header.
                    int offset = headlen;

                    {
                        clubInfo clubinfo = PokerUtil.XConvert.ToObject<clubInfo>(pMsg, ref offset);
                        clubinfo.Print();
                        // Built with the last searched id, not an id read from the reply body.
                        Faction info = Faction.CreateClub(searchID);
                        info.name_Club = clubinfo.clubName;
                        info.num_Flag = clubinfo.badge;
                        info.todayContribution = clubinfo.contribution;
                        info.yesContribution = clubinfo.lastcontribution;

                        // Comma-separated strings from the reply are split into int arrays;
                        // packetRecord is also split on "-" inside each comma-separated item.
                        info.yesPacket = Sdk.Tools.splitStrToIntArr(clubinfo.yesPacket, ",", false);
                        info.inNote = clubinfo.clubNotice;
                        info.memberCount = clubinfo.memberNum;
                        info.name_Admin = clubinfo.adminName;

                        info.lv = clubinfo.clubLv;
                        info.joinType = clubinfo.joinWay;
                        info.lvlimit = clubinfo.joinLv;
                        info.adminsex = clubinfo.adminsex;
                        info.adminvip = clubinfo.vip;
                        info.adminHeadUrl = clubinfo.headUrl;
                        info.readPacketRecordArr = Sdk.Tools.splitStrToIntArr2(clubinfo.packetRecord, ",", "-", false);

                        info.fireIDArr = Sdk.Tools.splitStrToIntArr(clubinfo.FireIDArr, ",", false);
                        if (UI_FactionList.self != null && UI_FactionList.self.gameObject != null && UI_FactionList.self.gameObject.activeSelf)
                        {
                            // Without a pending club-info request, the result is shown as a
                            // one-entry search list; otherwise it fills the detail view of the
                            // list panel.
                            if (!UI_FactionList.self.isGetClubInfo)
                            {
                                List<Faction> clubinfoList = new List<Faction>();
                                clubinfoList.Add(info);
                                UI_FactionList.self.EnterShowSearchListState();
                                UI_FactionList.self.AddClubList(1, clubinfoList);
                            }
                            else
                            {
                                UI_FactionList.self.obj_Club = info;
                                UI_FactionList.self.showInfo(true);
                                UI_FactionList.self.ShowClubInfo(info);
                            }
                        }
                        if ((UI_FactionRank.self != null) && (UI_FactionRank.self.gameObject != null) && UI_FactionRank.self.gameObject.activeSelf)
                        {
                            UI_FactionRank.self.ShowClubInfo(info);
                        }

                        // This panel is updated only while it exists and is active.
                        if (self != null && self.gameObject != null && self.gameObject.activeSelf)
                        {
                            // Applications are fetched only while the club is below the member cap
                            // for its level; a full club just hides the audit red point.
                            if (info.memberCount < FactionData.GetFactionDataByLv(info.lv).memberCount)
                            {
                                UI_FactionAudit.SendMsg_GetApplyLsit(clubID);
                            }
                            else
                            {
                                self.btn_audit.transform.FindChild("spr_point").gameObject.SetActive(false);
                            }

                            // Reads BY_GlobalData.club_Self rather than the info object built
                            // above.
                            self.RefreshClubInfo();
                        }
                    }
                }
                else if (byMsgType == 148)
                {
                    // A successful invite reply shows a tip and closes the invite input panel.
                    BY_LbTipsPanel.self.DisplayMainTips(TextLib.GetText("alert_384"));
                    self.panel_Invite.gameObject.SetActive(false);
                }
            }
        }


        /// <summary>
        /// 收获返回信息
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class Msg_result
        {
            public Int32 iResult;
        }
        [StructLayout(LayoutKind.Sequential)]
        private class Msg_result_Rank
        {
            public Int32 iResult;
            public Int32 clubRank;
        }
        #endregion

        /// <summary>
        /// XConvert.ToObject reads this right after the Msg_result header, so its field order and
        /// the sizes in MyAttribute decide how the reply body is split into fields.
        /// </summary>
        private class clubInfo
        {
            [MyAttribute(64)]
            public string clubName;
            public Int32 clubLv;
            public Int32 badge;
            public Int32 joinWay;
            public Int32 joinLv;
            [MyAttribute(256)]
            public string clubNotice;
            public Int32 memberNum;
            [MyAttribute(64)]
            public string adminName;
            public Int32 contribution;
            public Int32 lastcontribution;
            [MyAttribute(256)]
            public string yesPacket;
            [MyAttribute(256)]
            public string packetRecord;
            [MyAttribute(256)]
            public string FireIDArr;
            public Int32 adminsex;
            public Int32 vip;
            [MyAttribute(256)]
            public string headUrl;

            public void Print()
            {
                CPrint.printString(TAG + "俱乐部信息 clubName = " + clubName + ",clubLv = " + clubLv + ",badge =" + badge + ",joinWay =" + joinWay + ",joinLv =" + joinLv + ",clubNotice =" + clubNotice + ",memberNum = " + memberNum + ",adminName =" + adminName + ",contribution =" + contribution + ",lastcontribution =" + lastcontribution + ",yesPacket = " + yesPacket + ",packetRecord =" + packetRecord + ",FireIDArr = " + FireIDArr + ",adminsex = " + adminsex + ",vip = " + vip + ",headUrl =" + headUrl);
            }
        }
        /// <summary>
        /// Sequential layout keeps the header first and the club id after it, in the order
        /// declared.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class sendMsg
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public Int32 clubId;
        }
        [StructLayout(LayoutKind.Sequential)]
        private class sendMsg_Invite
        {
            /// <summary>
            /// The invite request uses the same header-then-payload layout, carrying the invited ID
            /// typed into IDInput.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public Int32 inviteID;
        }

    }
}
