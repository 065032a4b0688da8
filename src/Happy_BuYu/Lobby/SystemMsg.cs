using System.Collections.Generic;
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;
using PokerUtil;
using Sdk;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// The system mails shown by UI_MGMessage: plain mails, some with an award to claim (sysList),
    /// and club invitations to accept or refuse (sysList_club). The list comes from the server
    /// when the lobby is entered (PokerEProtocol.MSG_PERSONALMSG); claiming an award is
    /// PokerEProtocol.MSG_RECEIPT.
    /// </summary>
    public class SystemMsg
    {
        private const string TAG = "SystemMsg ";

        /// <summary> mailType of a club invitation </summary>
        private const int MAIL_TYPE_CLUB = 1;

        public class SystemMessage
        {
            public int id;
            public string name = string.Empty;
            public string headUrl = string.Empty;
            /// <summary>
            /// The text; a club invitation carries "text,club id,club name".
            /// </summary>
            public string info = string.Empty;
            /// <summary> Java time (ms) </summary>
            public long time;
            /// <summary> Goods id of the award as text; null when the mail has none </summary>
            public string awardId;
            public string awardNum;

            /// <summary>
            /// The club name of a club invitation (third field of info).
            /// </summary>
            public string GetClupName()
            {
                string[] arr = Tools.splitStr(info, ",", false);
                if (arr == null || arr.Length < 3)
                {
                    return string.Empty;
                }
                return arr[2];
            }
        }

        public static List<SystemMessage> sysList = new List<SystemMessage>();
        public static List<SystemMessage> sysList_club = new List<SystemMessage>();

        /// <summary> The mail whose award claim is waiting for its reply </summary>
        private static SystemMessage m_getAwardMsg;

        public static void SendMsg(int page)
        {
            CPrint.printString(TAG + "SendMsg() page=" + page);
            MsgSend_GetMail msg = new MsgSend_GetMail();
            msg.page = page;
            BY_LbHttpMsgReq.HttpSendMsg((byte)PokerEProtocol.MSG_PERSONALMSG, msg);
        }

        /// <summary>
        /// Replaces both lists with the mails of the reply.
        /// </summary>
        public static void HandleInfoRes(byte[] pMsg)
        {
            if (pMsg == null || pMsg.Length <= 0)
            {
                return;
            }
            int pos = 0;
            MsgResult_List result = XConvert.ToObject<MsgResult_List>(pMsg, ref pos);
            CPrint.printString(TAG + "HandleInfoRes() result=" + result.iResult + ",count=" + result.iCount);
            if (result.iResult != 0)
            {
                return;
            }
            sysList = new List<SystemMessage>();
            sysList_club = new List<SystemMessage>();
            for (int i = 0; i < result.iCount; i++)
            {
                MailInfo info = XConvert.ToObject<MailInfo>(pMsg, ref pos);
                SystemMessage mail = new SystemMessage();
                mail.id = info.id;
                mail.name = info.name;
                mail.headUrl = info.headUrl;
                mail.info = info.info;
                mail.time = info.time;
                mail.awardId = string.IsNullOrEmpty(info.awardId) ? null : info.awardId;
                mail.awardNum = info.awardNum;
                if (info.mailType == MAIL_TYPE_CLUB)
                {
                    sysList_club.Add(mail);
                }
                else
                {
                    sysList.Add(mail);
                }
            }
            RefreshView();
        }

        /// <summary>
        /// Claims the award of a mail; the reply credits it and drops the mail.
        /// </summary>
        public static void SendGetAward(SystemMessage mail)
        {
            CPrint.printString(TAG + "SendGetAward() id=" + mail.id);
            m_getAwardMsg = mail;
            MsgSend_GetAward msg = new MsgSend_GetAward();
            msg.mail_id = mail.id;
            BY_LbHttpMsgReq.HttpSendMsg((byte)PokerEProtocol.MSG_RECEIPT, msg);
        }

        public static void HandleInfoRes_GetAward(byte[] pMsg)
        {
            if (pMsg == null || pMsg.Length <= 0 || m_getAwardMsg == null)
            {
                return;
            }
            int pos = 0;
            MsgResult result = XConvert.ToObject<MsgResult>(pMsg, ref pos);
            CPrint.printString(TAG + "HandleInfoRes_GetAward() result=" + result.iResult);
            if (result.iResult != 0)
            {
                return;
            }
            SystemMessage mail = m_getAwardMsg;
            m_getAwardMsg = null;
            if (mail.awardId != null)
            {
                GameTools.AddAward_lobby(Tools.str2int(mail.awardId), Tools.str2int(mail.awardNum));
            }
            sysList.Remove(mail);
            RefreshView();
        }

        public static void Clear()
        {
            sysList.Clear();
            sysList_club.Clear();
            m_getAwardMsg = null;
        }

        private static void RefreshView()
        {
            if (UI_MGMessage.self != null && UI_MGMessage.self.gameObject.activeSelf)
            {
                UI_MGMessage.self.MsgResult();
            }
            UI_Lb_Top.UpdateSysMsgCount();
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgSend_GetMail
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int page;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgSend_GetAward
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
            public int mail_id;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult
        {
            public int iResult;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult_List
        {
            public int iResult;
            public int iCount;
        }

        /// <summary>
        /// One mail record of the list reply; iCount of them follow the header.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class MailInfo
        {
            public int id;
            public int mailType;            // 0 系统邮件 1 俱乐部邀请
            [MyAttribute(64)]
            public string name;
            [MyAttribute(256)]
            public string headUrl;
            [MyAttribute(256)]
            public string info;
            public long time;
            [MyAttribute(16)]
            public string awardId;          // 空: 没有奖励
            [MyAttribute(16)]
            public string awardNum;
        }
    }
}
