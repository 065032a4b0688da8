using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port nuclear bomb hit (39): the fish the bomb killed; that many UdpShotDeadFishInfoDef
    /// records follow. The server answers with SHOT_NET_ALL_RESP.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class BombFishReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPosAndcNum; // seat << 5 | fish count
        public ushort sPropId;
        public byte cShotId;
    }
}
