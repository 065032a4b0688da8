/*
 * Shows the club red-packet panel. It fills labels with yesterday's and today's contribution and a
 * remaining/total packet count, all read from the shared club data. It also lets the player draw a
 * packet. A draw click runs a chain of local checks: time of day, join day, eligibility, an
 * already-held packet, and yesterday's pool size. Only when all of them pass does it send a
 * request with no body. The static HandleInfoRes takes the reply: it credits the award and updates
 * the shared club arrays, and if the static self still holds a panel, it refreshes the labels. A
 * rule button fills in and shows a second panel, drawn one depth above this one.
 */
using UnityEngine;
using Sdk;
using PokerCommon.Util;
using PokerCommon.Model.Msg;
using Happy_BuYu.GlobalVO;
using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    class UI_FactionRedPacket : Happy_BuYu.UITool.BY_BasePanel
    {
        const string TAG = "UI_FactionRedPacket ";

        /// <summary>
        /// Set in Awake and cleared in DestroyUI. HandleInfoRes checks it to decide whether there
        /// is a live panel to refresh.
        /// </summary>
        public static UI_FactionRedPacket self = null;

        public UIButton close_btn;

        public UIButton btn_award;
        public UIButton btn_rank;
        public UILabel lab_yesterday;
        public UILabel lab_today;
        public UILabel lab_contribution;
        public UILabel lab_curRedPecket;
        public UIButton btn_rule;

        public UIPanel Panel_secondUI;
        public UIButton close_btn_s;
        public UILabel lab_1_s;
        public UILabel lab_2_s;
        public UILabel lab_3_s;
        public UILabel lab_4_s;
        public UILabel lab_5_s;

        public UISprite spr_topfont;


        public override void Awake()
        {
            self = this;
            base.Awake();

            GameTools.SetPicUISprite(spr_topfont, "by_jlb_qhb_title");

            GameTools.SetPicUISprite(btn_award.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_jlb_btn_qhb_title");
            GameTools.SetPicUISprite(btn_rank.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_jlb_btn_phb");
            GameTools.SetPicUISprite(btn_rule.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_jlb_btn_gz");
            Panel_secondUI.transform.FindChild("spr_item/Label").GetComponent<UILabel>().text = TextLib.GetText("alert_569");
        }

        public override void Start()
        { 
            base.Start();

        }

        public override void HideUI()
        {
            base.HideUI();
            gameObject.SetActive(false);
        }
        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            Sdk.Tools.SetUICloseBtnBoxCollider(close_btn);
            PlayUIOpenVClose(0, null);
            // Keeps the rule panel one depth above this panel so it renders on top when opened.
            Panel_secondUI.depth = gameObject.GetComponent<UIPanel>().depth + 1;
            RefreshUILabel();
            gameObject.SetActive(true);

        }

        void RefreshUILabel()
        {
            // Each label is the localized caption, then an NGUI color tag, then the value.
            lab_yesterday.text = TextLib.GetText("alert_546") + "[0fffff]" + BY_GlobalData.club_Self.yesContribution;
            lab_today.text = TextLib.GetText("alert_547") + "[0fffff]" + BY_GlobalData.club_Self.todayContribution;
            lab_contribution.text = TextLib.GetText("alert_548") + "[0fffff]" + BY_GlobalData.todayContribution;

            // Null arrays count as zero. Example: 3 undrawn packets and 2 draw records give the
            // text 3/5, remaining over total.
            int leftNum = BY_GlobalData.club_Self.yesPacket == null ? 0 : BY_GlobalData.club_Self.yesPacket.Length;
            int drawnNum = BY_GlobalData.club_Self.readPacketRecordArr == null ? 0 : BY_GlobalData.club_Self.readPacketRecordArr.Length;
            lab_curRedPecket.text = TextLib.GetText("alert_549") + "[0fffff]" + leftNum + "/" + (leftNum + drawnNum);
        }

        protected override void OnClick(GameObject go)
        {
            if (go == close_btn.gameObject)
            {
                PlayUIOpenVClose(1, "HideUI");
            }
            else if (go == btn_award.gameObject)
            {
                // Midnight of the current server day. The 06:00 and 24:00 offsets are multiplied
                // by 1000 and added to it to form today's draw window.
                long time1 = Sdk.Tools.GetTime_TodaySomeTime(BY_GlobalData.GetServerDateTime(), 0, 0, 0);
                long begintime = time1 + Sdk.Tools.getTimeFromString("06:00:00") * 1000;

                long endtime = time1 + Sdk.Tools.getTimeFromString("24:00:00") * 1000;

                
                long time2 = BY_GlobalData.GetServerTime();

                
                // Example: a server time of 05:30 is below begintime, so a message is shown and
                // nothing is sent. Each check below likewise reports and returns before SendMsg.
                if (time2 < begintime || time2 > endtime)
                {
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_593"));
                    return;
                }

                

                // Compares the midnight of the join day with the midnight of today, so a player
                // whose join day is not earlier than today cannot draw yet.
                long time3 = Sdk.Tools.GetTime_TodaySomeTime(Sdk.Tools.getDateTimeByLongTime(BY_GlobalData.joinClubTime), 0, 0, 0);
                long time4 = Sdk.Tools.GetTime_TodaySomeTime(BY_GlobalData.GetServerDateTime(), 0, 0, 0);
                if (time3 >= time4)
                {
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_391"));
                    return;
                }

                
                if(!BY_GlobalData.club_Self.isFire())
                {
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_339"));
                    return;
                }

                
                if (BY_GlobalData.club_Self.isHavePacket())
                {
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_341"));
                    return;
                }

                
                // Yesterday's pool must reach 10000; the same number is passed into the message
                // text.
                if (BY_GlobalData.club_Self.GetYesterdayRedPacketTotalMoney() < 10000)
                {
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_340", 10000));
                    return;
                }

                

                SendMsg();
            }
            else if (go == btn_rank.gameObject)
            {
                UIManager.OpenUI("187");
            }
            else if (go == btn_rule.gameObject)
            {
                // The five rule lines are reloaded from the text library each time the rule panel
                // is opened.
                lab_1_s.text = TextLib.GetText("alert_342");
                lab_2_s.text = TextLib.GetText("alert_343");
                lab_3_s.text = TextLib.GetText("alert_344");
                lab_4_s.text = TextLib.GetText("alert_345");
                lab_5_s.text = TextLib.GetText("alert_346");
                Panel_secondUI.gameObject.SetActive(true);

            }
            else if (go == close_btn_s.gameObject)
            {
                Panel_secondUI.gameObject.SetActive(false);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public class sendMsg
        {
            /// <summary>
            /// The request carries only the message header and has no body fields.
            /// </summary>
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();

        }

        #region send
        public static void SendMsg() 
        {
            CPrint.printString("SendMsg -- 俱乐部-抽红包");

            BY_LbPlayerNode myBt = GDUtil.myPlay as BY_LbPlayerNode;

            //抽取红包协议
            sendMsg smsg = new sendMsg();

            BY_LbHttpMsgReq.HttpSendMsg((byte)MessageValue.LBMessageDef.LBMID_LOTTERY_REDPACKET, smsg);
        }
        #endregion

        #region receive
        public static void HandleInfoRes(byte[] pMsg)
        {
            if (pMsg == null || pMsg.Length <= 0) return;

            // Reading starts at offset 4, so the first four bytes are skipped; the next int is the
            // drawn amount.
            Sdk.DataInputStream dis = new DataInputStream(pMsg, 4);

            int award = dis.ReadInt();

            UIManager.OpenUI("188", award);

            //抽取红包协议返回
            BY_LbPlayerNode bt = GDUtil.myPlay as BY_LbPlayerNode;

            // Credits the award to the local player node before the club arrays are updated.
            bt.AddMoneyOrPropEtc(0, award);

            // Records the draw as a [user id, amount] pair, which raises the drawn count that
            // RefreshUILabel shows.
            BY_GlobalData.club_Self.readPacketRecordArr = Sdk.Tools.addToIntArr2(BY_GlobalData.club_Self.readPacketRecordArr, new int[]{BY_GlobalData.m_iUserId, award});
            if (BY_GlobalData.club_Self.yesPacket != null)
            {
                

                // Removes only the first remaining packet whose value equals the award, which
                // lowers the remaining count by one. If none matches, the array is left as is.
                for (int i = 0; i < BY_GlobalData.club_Self.yesPacket.Length; i++)
                {
                    if (award == BY_GlobalData.club_Self.yesPacket[i])
                    {
                        BY_GlobalData.club_Self.yesPacket = Sdk.Tools.removeOneFromIntArr(BY_GlobalData.club_Self.yesPacket, i);
                        break;
                    }
                        
                }
                
            }

            // Skipped once the panel has been destroyed, but the shared data above is still
            // updated.
            if (self != null)
            {
                self.RefreshUILabel();
            }
        }

        #endregion

    }
}
