using System.Collections.Generic;
using PokerCommon.Model.GlobalData;
using PokerCommon.Util;
using PokerUtil;
using PlayerVOCore;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// The world chat shown by UI_MGMessage: chat lines and pinned broadcasts in arrival order
    /// (chatList), and the pinned broadcasts still waiting for the banner (stickList). Entries come
    /// from the message server in the lobby and from the game socket in the fishing room.
    /// </summary>
    public class MessageMsg
    {
        private const string TAG = "MessageMsg ";

        /// <summary>
        /// Seconds a pinned broadcast stays in the banner.
        /// </summary>
        private const int STICK_SHOW_TIME = 10;

        /// <summary>
        /// One chat line (bChat) or pinned broadcast.
        /// </summary>
        public class ChatMessage
        {
            public bool bChat;
            public int iUserID;
            public string szNickName = string.Empty;
            public string szHeadIconUrl = string.Empty;
            public string szContent = string.Empty;
            public int iVipLev;
            public int iShowTime;
        }

        public static List<ChatMessage> chatList = new List<ChatMessage>();
        public static List<ChatMessage> stickList = new List<ChatMessage>();

        /// <summary>
        /// Sends a chat line to the message server; it comes back to everyone as a chat message.
        /// </summary>
        public static void SendCMsg(string szContent)
        {
            FactoryPlayerNode myPlay = GDUtil.myPlay;
            ClientUserChatMsgDef msg = new ClientUserChatMsgDef();
            msg.iUserID = BY_GlobalData.m_iUserId;
            msg.szNickName = GetMyNickName(myPlay);
            msg.szHeadIconUrl = myPlay.headIconUrl;
            msg.szContent = szContent;
            msg.iVipLev = BY_GlobalData.m_iNowVipLevel;
            CPrint.printString(TAG + "SendCMsg " + szContent);
            DispatcherUtil.SendMsg(SocketMsgType.MESSAGE_USER_CHAT, msg, BY_LBGlobalParam.m_strMessageListKey);
        }

        /// <summary>
        /// Sends a pinned broadcast; the server charges its price and sends it back to everyone as
        /// a pinned notice.
        /// </summary>
        public static void SendSMsg(string szContent)
        {
            FactoryPlayerNode myPlay = GDUtil.myPlay;
            ClientUserStickMsgDef msg = new ClientUserStickMsgDef();
            msg.iUserID = BY_GlobalData.m_iUserId;
            msg.iDiamond = myPlay.m_iIntegral;
            msg.szNickName = GetMyNickName(myPlay);
            msg.szHeadIconUrl = myPlay.headIconUrl;
            msg.szContent = szContent;
            msg.iVipLev = BY_GlobalData.m_iNowVipLevel;
            CPrint.printString(TAG + "SendSMsg " + szContent);
            DispatcherUtil.SendMsg(SocketMsgType.MESSAGE_USER_STICK, msg, BY_LBGlobalParam.m_strMessageListKey);
        }

        public static void AddCMsg(ClientUserChatMsgDef msg)
        {
            ChatMessage chat = new ChatMessage();
            chat.bChat = true;
            chat.iUserID = msg.iUserID;
            chat.szNickName = msg.szNickName;
            chat.szHeadIconUrl = msg.szHeadIconUrl;
            chat.szContent = msg.szContent;
            chat.iVipLev = msg.iVipLev;
            chatList.Add(chat);
            RefreshPanel();
        }

        public static void AddSMsg(ClientUserStickNoticeDef msg)
        {
            ChatMessage stick = new ChatMessage();
            stick.bChat = false;
            stick.iUserID = msg.iUserID;
            stick.szNickName = msg.szNickName;
            stick.szHeadIconUrl = msg.szHeadIconUrl;
            stick.szContent = msg.szContent;
            stick.iVipLev = msg.iVipLev;
            stick.iShowTime = STICK_SHOW_TIME;
            chatList.Add(stick);
            stickList.Add(stick);
            // Pinned broadcasts also scroll in the lobby's marquee.
            if (UI_RunningPackLlight.self != null)
            {
                UI_RunningPackLlight.self.MsgResult(1, msg.szNickName, msg.szContent);
            }
            if (RefreshPanel())
            {
                UI_MGMessage.self.ShowSprStick();
            }
        }

        /// <summary>
        /// Replays a running-light notice (title and content) in the pinned banner; a content that
        /// is a link opens when the banner is clicked. Only while the message panel is open.
        /// </summary>
        public static void ShowRunningPackLight(string strTitle, string strContent)
        {
            if (UI_MGMessage.self == null || !UI_MGMessage.self.gameObject.activeSelf)
            {
                return;
            }
            ChatMessage stick = new ChatMessage();
            stick.bChat = false;
            stick.szNickName = strTitle;
            stick.szContent = strContent;
            stick.iShowTime = STICK_SHOW_TIME;
            stickList.Add(stick);
            // The link belongs to the banner only when this entry is the next one shown.
            if (stickList.Count == 1 && !UI_MGMessage.self.spr_Stick.gameObject.activeSelf)
            {
                UI_MGMessage.self.m_stickExtraContent = strContent;
            }
            UI_MGMessage.self.ShowSprStick();
        }

        public static void Clear()
        {
            chatList.Clear();
            stickList.Clear();
        }

        /// <summary>
        /// Counts the new entry as unread and shows it when the message panel is open; the panel
        /// drops it again when it already holds 20 lines.
        /// </summary>
        private static bool RefreshPanel()
        {
            if (UI_MGMessage.self == null || !UI_MGMessage.self.gameObject.activeSelf)
            {
                return false;
            }
            UI_MGMessage.self.SetNewMessageCount();
            UI_MGMessage.self.UpdateNewMessageCount();
            UI_MGMessage.self.MsgResult();
            return true;
        }

        private static string GetMyNickName(FactoryPlayerNode myPlay)
        {
            if (!string.IsNullOrEmpty(myPlay.m_strNickName2))
            {
                return myPlay.m_strNickName2;
            }
            return BY_GlobalData.m_szNickName;
        }
    }
}
