using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port match sign-up (59), request and reply (MATCH_SIGN_UP_RESP).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MatchSignUp
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cResult;
        public byte cCostType; // 0 gold, 1 gems
        public uint uiCostNum;
    }
}
