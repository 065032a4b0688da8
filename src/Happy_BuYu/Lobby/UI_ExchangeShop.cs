using System.Collections.Generic;
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;
using PokerCommon.Util;
using PokerUtil;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.CustomActivity;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Exchange shop (153). The customized activity exchanges a good through it: it sets the left
    /// (award id 1) or right slot, queues the award id in sendNums and sends the exchange
    /// (PokerEProtocol.FISH_GET_EXCHANGE_SHOP). The reply credits the good and takes the price.
    /// </summary>
    public class UI_ExchangeShop : BY_BasePanel
    {
        private const string TAG = "UI_ExchangeShop ";

        /// <summary> The good paid with: the activity score (prop 51) </summary>
        private const int PRICE_GOODS_ID = 51;

        public static UI_ExchangeShop self = null;

        public static SysExchangeAttribute leftExAttri;
        public static SysExchangeAttribute rightExAttri;
        /// <summary> Award id of each exchange sent and not yet answered, oldest first </summary>
        public static List<int> sendNums = new List<int>();

        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        public static void SendMsg(int goodsID)
        {
            CPrint.printString(TAG + "SendMsg() goodsID=" + goodsID);
            MsgSend_Exchange msg = new MsgSend_Exchange();
            msg.iGoodsID = goodsID;
            BY_LbHttpMsgReq.HttpSendMsg((byte)PokerEProtocol.FISH_GET_EXCHANGE_SHOP, msg);
        }

        public static void HandleInfoRes(byte[] pMsg)
        {
            if (pMsg == null || pMsg.Length <= 0 || sendNums.Count <= 0)
            {
                return;
            }
            int awardID = sendNums[0];
            sendNums.RemoveAt(0);
            int pos = 0;
            MsgResult result = XConvert.ToObject<MsgResult>(pMsg, ref pos);
            CPrint.printString(TAG + "HandleInfoRes() result=" + result.iResult + ",awardID=" + awardID);
            // An activity's SHRECT claim (isSendBill) ends with this exchange: its items are received.
            if (CustomizeActivityManage.self != null && CustomizeActivityManage.self.isSendBill)
            {
                CustomizeActivityManage.self.isSendBill = false;
                CustomizeActivityManage.self.UpdateBillExChangeState(CustomizeActivity.ActivityType.CA_LotteryExchange);
                if (UI_CustomizeActivity.self != null && UI_CustomizeActivity.sendActivityItemLottery != null)
                {
                    UI_CustomizeActivity.self.SendGetActivityAwardStatus();
                }
            }
            if (result.iResult != 0)
            {
                return;
            }
            SysExchangeAttribute attri = awardID == 1 ? leftExAttri : rightExAttri;
            if (attri == null)
            {
                return;
            }
            BY_LbPlayerNode player = GDUtil.myPlay as BY_LbPlayerNode;
            player.AddMoneyOrPropEtc(PRICE_GOODS_ID, -attri.m_iExPrice);
            GameTools.AddAward_lobby(awardID, attri.m_iExGroupNum);
        }

        public static void Clear()
        {
            leftExAttri = null;
            rightExAttri = null;
            sendNums.Clear();
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgSend_Exchange
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int iGoodsID;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult
        {
            public int iResult;
        }
    }
}
