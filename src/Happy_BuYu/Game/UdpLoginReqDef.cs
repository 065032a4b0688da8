using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port login (1).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpLoginReqDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public int iUserID;
        public int iTableID;
        [MyAttribute(64)]
        public string szUserToken;
    }
}
