using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port freeze shot (FREEZE_REQ 84), sent after a successful freeze prop use.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpFreezeReqDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cShotID;
        public uint uiSpeShotExtraInfo;
    }
}
