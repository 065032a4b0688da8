using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port shot result header (SHOT_RESP 6, SHOT_NET_ALL_RESP 39, MULTI_SHOT_NET_RESP 41).
    /// cFishNum UdpShotDeadFishInfoDef records follow, then one UdpDeadFishExtraInfoDef for each of
    /// them whose cExtraInfo is 1 or 3.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UdpShotNetReqDef
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cShotID;
        public ushort usBetValue;
        public byte cIsMatchShot;
        public ushort usCurMatchPoint;
        public ushort usCurMatchShotNum;
        public uint uiPhoneAwardPoolAdd;
        public byte cPhoneAwardFishNumAdd;
        public uint uiNumbFishMainID;
        public byte cFishNum;
    }
}
