/*
 * Login authentication request. After the header it carries the room number, login type, net flag,
 * server and user ids, then fixed-width IP, token and version strings and two trailing bytes.
 */
using System.Runtime.InteropServices;

namespace PokerCommon.Model.Msg
{
    /// <summary>
    /// 玩家登陆验证请求 (0xE1)
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class AuthenReqDef
    {
        public MsgHeadDef msgHead = new MsgHeadDef();
        public byte cRoomNum;
        public byte cLoginType;
        public byte cNetFlag;
        public int iServerID;
        public int iUserID;
        [MyAttribute(32)]
        public string szIP;
        [MyAttribute(64)]
        public string szUserToken;
        [MyAttribute(16)]
        public string szVersionNum;
        public byte cNowVerType;
        public byte cBuffer;
    }
}
