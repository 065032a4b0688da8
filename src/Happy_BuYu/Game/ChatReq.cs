using System.Runtime.InteropServices;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port table chat (23).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ChatReq
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public byte cPos;
        public byte cResult;
        [MyAttribute(128)]
        public string szChatContent;
    }
}
