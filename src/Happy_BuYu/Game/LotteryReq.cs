using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port award pool lottery start (48).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class LotteryReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cAwardLvl;
    }
}
