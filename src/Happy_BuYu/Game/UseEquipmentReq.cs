using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port gun change (97), request and reply (CHANGE_EQUIPMENT_RES).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UseEquipmentReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cErrorType;
        public uint iUnUseEquipmentID;
        public uint iUnUseEquipUWID;
        public uint iWillUseEquipmentID;
        public uint iWillUseEquipUWID;
    }
}
