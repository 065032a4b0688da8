/*
 * Carries a user's pinned broadcast after the common header: sender id, diamond count, nickname,
 * head-icon address, message text and VIP level.
 */
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;

namespace PlayerVOCore
{
    /// <summary>
    /// Pinned broadcast request (MessageProto.C2GRP_Stick, MESSAGE_USER_STICK on the message
    /// socket).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ClientUserStickMsgDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public int iUserID;
        public int iDiamond;
        [MyAttribute(32)]
        public string szNickName;
        [MyAttribute(256)]
        public string szHeadIconUrl;
        /// <summary>
        /// Under XConvert, content longer than 128 UTF-8 bytes is cut, possibly inside a character.
        /// </summary>
        [MyAttribute(128)]
        public string szContent;
        public int iVipLev;
    }
}
