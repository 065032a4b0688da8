using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port pick-up of a dropped prop (GameServerMsg.PICKPROP).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class PickPropReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte iClickId;
    }
}
