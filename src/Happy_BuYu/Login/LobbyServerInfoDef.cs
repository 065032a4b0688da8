using System;
using System.Runtime.InteropServices;

namespace Happy_BuYu.Login
{
    /// <summary>
    /// One fish-room server of the login reply; BY_LoginMainMediator copies it into a
    /// FishLobbyInfoDef of BY_CenterServerManage.m_mapFishLobbyInfo[sIfFreeRoom].
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class LobbyServerInfoDef
    {
        [MyAttribute(32)]
        public string szServerIp;           // 大厅服务器IP
        public int iServerId;               // 大厅服务器ID
        public int iServerPort;             // 大厅服务器端口
        [MyAttribute(32)]
        public string szIntranetIp;         // 内部IP
        public int iIntranetPort;           // 内部端口
        public int iRoomId;                 // 固定房间ID
        public int iMinMoneyLimit;          // 最小金币限制
        public int iMaxMoneyLimit;          // 最大金币限制
        public Int16 sChecked;              // 检查获取的VIP信息，做保留
        [MyAttribute(50)]
        public sbyte[] szVipType = new sbyte[50];   // 渔场类型
        public Int16 sIfFreeRoom;           // 渔场类型 (BY_GlobalData.SERVER_ROOM_TYPE)
        public int iBasePoint;              // 房间倍率
        public int iBegineTime;             // 活动开始时间
        public int iEndTime;                // 活动结束时间
        public Int16 sRoomOnLineNum;        // 房间在线人数
    }
}
