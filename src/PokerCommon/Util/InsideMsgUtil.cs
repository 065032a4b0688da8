/*
 * Routes messages to IHandleMsgDispatcher objects, each registered under the key it reports
 * through GetKey. Inside messages go out as a string key and content. Net messages are serialised
 * with XConvert.ToByte and handed to HandleMsgDispatcher as if they came from the network.
 */
using System.Collections.Generic;
using PokerCommon.MsgIntercept.Interface;
using PokerUtil;

namespace PokerCommon.Util
{
    public class InsideMsgUtil
    {
        private const string TAG = "InsideMsgUtil ";
        private static string m_sDefaultDispatcherKey = string.Empty;
        private static Dictionary<string, IHandleMsgDispatcher> m_dicHandleMsgDispatcher = new Dictionary<string, IHandleMsgDispatcher>();

        #region
        public static void RegisterHandleMsgDispatcher(IHandleMsgDispatcher handleMsgDispatcher)
        {
            // A dispatcher reporting an existing key replaces the earlier one.
            m_dicHandleMsgDispatcher[handleMsgDispatcher.GetKey()] = handleMsgDispatcher;
        }
        public static void RegisterDefaultHandleMsgDispatcher(IHandleMsgDispatcher handleMsgDispatcher)
        {
            // The default is the dispatcher from the most recent default registration.
            m_sDefaultDispatcherKey = handleMsgDispatcher.GetKey();
            RegisterHandleMsgDispatcher(handleMsgDispatcher);
        }

        // 模拟服务器发消息
        public static void SendInsideMsg(string msgKey, object content)
        {
            SendInsideMsg(msgKey, content, m_sDefaultDispatcherKey);
        }
        
        public static void SendInsideMsg(string msgKey, object content, string dispatcherKey)
        {
            if (m_dicHandleMsgDispatcher.ContainsKey(dispatcherKey))
            {
                // An unknown key only logs, and only while CPrint.isPrint is true.
                m_dicHandleMsgDispatcher[dispatcherKey].HandleInteralMsgDispatcher(msgKey, content);
            }
            else
            {
                
                if (CPrint.isPrint) {
                    UnityEngine.Debug.LogError(TAG + "内部消息转发器key不存在，key=" + dispatcherKey);
                }
            }
        }
       
        // SendMsg
        public static void SendNetMsg(int iMsgType, object msgStruct, string dispatcherKey)
        {
            // The key is not checked here, so an unknown key throws KeyNotFoundException.
            byte[] bData = XConvert.ToByte(msgStruct);
            int maxNum = bData.Length;
            // The array length is passed as the byte count.
            m_dicHandleMsgDispatcher[dispatcherKey].HandleMsgDispatcher(iMsgType, bData, maxNum);
        }
       
        public static void SendNetMsg(int iMsgType, List<object> msgStructs, string dispatcherKey)
        {
            List<byte> lisData = new List<byte>();
            // Structs are serialised in list order and concatenated; for example, parts of 8 and
            // 12 bytes give one 20-byte array with a count of 20.
            for (int i = 0; i < msgStructs.Count; i++)
            {
                lisData.AddRange(XConvert.ToByte(msgStructs[i]));
            }
            byte[] bData = lisData.ToArray();
            int maxNum = bData.Length;
            // As in the single-struct overload, an unknown key throws.
            m_dicHandleMsgDispatcher[dispatcherKey].HandleMsgDispatcher(iMsgType, bData, maxNum);
        }
        #endregion
    }
}
