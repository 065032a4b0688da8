using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port lottery card choice (51), request and reply (LOTTERY_CHOOSE_REQ).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class LotteryChooseReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPosResult; // seat << 6 | result
        public byte cLotteryResult;
        public uint uiPropID;
        public uint uiPropNum;
        public byte cNeedFish;
        public uint uiCurPoolAwardNum;
    }
}
