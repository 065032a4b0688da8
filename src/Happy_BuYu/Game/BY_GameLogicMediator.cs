/*
 * Turns the game-level network messages for the quick match and for chat into UI updates and
 * internal broadcasts. It does this through one mediator object held in a static slot.
 * CreateInstance fills that slot lazily and ReleaseInstance clears it, so Instance is null before
 * the first create and after a release. HandleNetMsg switches on the message type. One path parses
 * a quick-match header followed by eight seat ids and eight fixed-width strings. Another opens the
 * match wait UI and records notify ids from a bundled JSON list. The chat paths push records into
 * UI_Chat or forward them as internal messages. HandleInsideMsg and UpdateFiftyMs do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using Happy_BuYu.Lobby;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using System;
using PokerUtil;
using Sdk;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// 游戏逻辑的协调者
    /// </summary>
    public class BY_GameLogicMediator : IGameLogicMediator
    {
        private const string TAG = "BY_GameLogicMediator ";

        public BY_GameLogicMediator()
        {
        }

        /// <summary>
        /// Holds the single mediator; stays null until CreateInstance runs.
        /// </summary>
        private static BY_GameLogicMediator g_GameLogicMediator = null;

        public static BY_GameLogicMediator Instance
        {
            get
            {
                return g_GameLogicMediator;
            }
        }

        /// <summary>
        /// Repeated calls return the same object until ReleaseInstance clears the slot.
        /// </summary>
        public static BY_GameLogicMediator CreateInstance()
        {
            if (g_GameLogicMediator == null)
            {
                g_GameLogicMediator = new BY_GameLogicMediator();
            }
            return g_GameLogicMediator;
        }

        /// <summary>
        /// Only drops the static reference; the next CreateInstance builds a fresh mediator with no
        /// carried-over state.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (g_GameLogicMediator != null)
            {
                g_GameLogicMediator = null;
            }
        }


        /// <summary>
        /// Every inside message falls to the empty default case, so all of them are ignored.
        /// </summary>
        public void HandleInsideMsg(string strMsgType, System.Object msgContent)
        {
 
            switch (strMsgType)
            {
 
                default:
                    break;
            }
        }

        /// <summary>
        /// The payload in pMsg is read as the struct that belongs to iMsgType; iLen and the
        /// dispatcher key are not read, and unlisted types pass through untouched.
        /// </summary>
        public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string strSocketDispatcherKey)
        {
            switch (iMsgType)
            {
                case 10:
                    {//快速赛报名人数通知
                        QuickMatchPlayerNumMsg icn = XConvert.ToObject<QuickMatchPlayerNumMsg>(pMsg);
                        Debug.Log(TAG + "快速赛报名人数通知, PeopleCount=" + icn.uiPlayerNum);
                        // LoadUI runs before UI_FastMatchWait.self is used at the end of this
                        // case.
                        UI_FastMatchWait.LoadUI();
                        // The payload after the header holds eight ints and then eight 256-length
                        // strings, so the array size must match that count.
                        UI_FastMatchWait.MatchPeople[] headUrls = new UI_FastMatchWait.MatchPeople[8];
                        try
                        {
                            // The stream starts right after the fixed-size header struct, at the
                            // offset given by GetObjectSize.
                            DataInputStream dataInputStream = new DataInputStream(pMsg, XConvert.GetObjectSize<QuickMatchPlayerNumMsg>());
                            // All eight ids are read before any url because the wire order is ids
                            // first; reading them interleaved would misalign every field.
                            for (int i = 0; i < headUrls.Length; i++)
                            {
                                UI_FastMatchWait.MatchPeople mp = new UI_FastMatchWait.MatchPeople();
                                mp.id = dataInputStream.ReadInt();
                                headUrls[i] = mp;
                            }
                            for (int i = 0; i < headUrls.Length; i++)
                            {
                                headUrls[i].url = dataInputStream.ReadString(256);
                            }
                        }
                        catch (System.Exception e)
                        {
                            // A short or bad payload stops the reads here, and the entries not yet
                            // reached keep their default value; the array is still passed on
                            // below.
                            CPrint.printError(e.StackTrace);
                        }
                        // The count shown comes from the header, not from how many of the eight
                        // slots were filled.
                        UI_FastMatchWait.self.UpdateMatchPeopleCount((int)icn.uiPlayerNum, headUrls);
                    }
                    break;
                case 9:
                    {//快速赛开始
                        Debug.Log(TAG + "快速赛 Ready!");
                        UI_FastMatchWait.LoadUI();
                        UI_FastMatchWait.self.FastMatchReady();
                        // Records the fast-match notify ids once the match is ready.
                        SaveNotifyInfo();
                        break;
                    }
                case 42:
                    {
                        int inter = 0;
                        // inter is a running byte offset; each ToObject call with ref moves it
                        // past the struct it read, so the records are parsed back to back after
                        // the header.
                        WorldChatOnOffMsgDef resp = XConvert.ToObject<WorldChatOnOffMsgDef>(pMsg, ref inter);
                        // Records are parsed only while the chat UI exists; otherwise the whole
                        // message is skipped.
                        if (UI_Chat.self != null)
                        {
                            for (int i = 0; i < resp.cRecordNum; i++)
                            {
                                ChatRecordsDef chat = XConvert.ToObject<ChatRecordsDef>(pMsg, ref inter);
                                UI_Chat.self.AddChat((int)chat.iUserID, chat.cNickName, chat.cContent);
                            }
                        }
                        break;
                    }
                case 40:
                    {
                        ClientUserChatMsgDef resq = XConvert.ToObject<ClientUserChatMsgDef>(pMsg);
                        if (UI_Chat.self != null)
                        {
                            UI_Chat.self.AddChat((int)resq.iUserID, resq.szNickName, resq.szContent);
                            // Forwarding to worldChat happens only when UI_Chat is open, while
                            // AddCMsg below runs in every case.
                            InsideMsgUtil.SendInsideMsg("worldChat", resq, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
                        }

                        MessageMsg.AddCMsg(resq);
                        break;
                    }
                case 41:
                    {
                        ClientUserStickNoticeDef resq = XConvert.ToObject<ClientUserStickNoticeDef>(pMsg);
                        BullNotice value = new BullNotice();
                        value.cType = 6;
                        value.cVipType = (byte)resq.iVipLev;
                        // The banner text is the bracketed nickname, a colon and the content, e.g.
                        // "[Nick]:hello".
                        value.szBullContent = "["+resq.szNickName+"]:"+resq.szContent;
                        // Goes to the main key m_strKey, not to the fish child key used for chat.
                        InsideMsgUtil.SendInsideMsg("bullMessage", value, GDUtil.globalParams.m_strKey);

                        break;
                    }
            }
        }

        /// <summary>
        /// Loads Txt/notify_fb and parses it as a JSON array. It stores the nid of each entry whose
        /// type is UseInFastMatch and whose status is 1; all other entries are skipped.
        /// </summary>
        private void SaveNotifyInfo()
        {
            StringBuilder sb = new StringBuilder();
            TextAsset jsonInfo = Resources.Load("Txt/notify_fb") as TextAsset;
            if (jsonInfo != null)
            {
                // Tabs and line breaks are removed everywhere, including inside JSON string
                // values.
                sb.Append(jsonInfo.text.Replace("\n", string.Empty).Replace("\r", string.Empty).Replace("\t", string.Empty).Trim());
            }
            List<JSONObject> infoList = JSON.MakeJSONArray(sb.ToString());
            for (int i = 0; i < infoList.Count; i++)
            {
                JSONObject info = infoList[i];
                int type = info.optInt("type");
                if (type == (int)NotifyType.UseInFastMatch)
                {
                    int status = info.optInt("status");
                    if (status == 1)
                    {
                        BY_GlobalMethod.SaveNotifyInfo(info.optInt("nid"));
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing; the other mediators use this per-tick hook.
        /// </summary>
        public void UpdateFiftyMs()
        {

        }
    }
}
