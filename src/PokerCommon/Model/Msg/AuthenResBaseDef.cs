using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 登陆验证响应 (0xE8). Multi-byte integers are in network byte order, except iServerID,
    /// iCenterServerID and iGameType, which BaseGameLogic stores as they come.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class AuthenResBaseDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cResult;
        public PlayerInfoResExtraDef PlayerInfo = new PlayerInfoResExtraDef();
        public int iMinPoint;
        public int iMaxPoint;
        public int iBasePoint;
        public int iMinTime;
        public int iMaxTime;
        public int iServerID;
        public int iCenterServerID;
        public int iGameType;
        public int iServerTime;
        public int iPropMaxNum;
        public int iIfChoiceMultiple;
        public int coupon;
        /// <summary> 禁言截止时间（秒） </summary>
        public int banMsgTime;
    }
}
