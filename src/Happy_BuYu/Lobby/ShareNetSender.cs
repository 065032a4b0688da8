using System.Runtime.InteropServices;
using PokerUtil;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Replies of the share requests. Only the timeline share is sent from this client
    /// (BY_LbHttpMsgReq.SendTimelineShareReq, PokerEProtocol.GET_SHAREGIFT); its sender already
    /// told the player, so the reply is only logged. The other share types have no sender here.
    /// </summary>
    public class ShareNetSender
    {
        private const string TAG = "ShareNetSender ";

        public static void HandleInfoRes(byte[] pMsg, int msgType)
        {
            if (pMsg == null || pMsg.Length < XConvert.GetObjectSize<MsgResult>())
            {
                CPrint.printWarning(TAG + "HandleInfoRes() msgType=" + msgType + ", no result");
                return;
            }
            int pos = 0;
            MsgResult result = XConvert.ToObject<MsgResult>(pMsg, ref pos);
            CPrint.printString(TAG + "HandleInfoRes() msgType=" + msgType + ",result=" + result.iResult);
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult
        {
            public int iResult;
        }
    }
}
