/*
 * Static registry of IDispatcher objects by string key, with one default key. Each SendMsg or
 * SendOtherMsg overload forwards to the keyed dispatcher and silently does nothing for an unknown
 * key. The keyless overloads use whatever key the last RegisterDefaultDispatcher call set.
 */
using System.Collections.Generic;
using PokerCommon.Net.Interface;

namespace PokerCommon.Util
{
    /// <summary>
    /// 消息分发组件
    /// </summary>
    public class DispatcherUtil
    {
        private const string TAG = "DispatcherUtil ";
        private static Dictionary<string, IDispatcher> m_dicDispatcher = new Dictionary<string, IDispatcher>();
        private static string m_strDefaultDispatcherKey = string.Empty; 

        #region 公开静态方法
        public static void RegisterDefaultDispatcher(string strKey, IDispatcher dispatcher)
        {
            // A later call moves the default to its own key.
            m_strDefaultDispatcherKey = strKey;
            RegisterDispatcher(strKey, dispatcher);
        }
        public static void RegisterDispatcher(string strKey, IDispatcher dispatcher)
        {
            // Re-registering a key replaces the old dispatcher without closing it.
            m_dicDispatcher[strKey] = dispatcher;
        }

        /// <summary>
        /// 消息发送
        /// </summary>
        public static int SendMsg(int msgType, object obj, string strDispatcherKey)
        {
            // Returns 0 for an unknown key, otherwise the dispatcher's own result; a null key
            // throws, as Dictionary does.
            if (!m_dicDispatcher.ContainsKey(strDispatcherKey)) return 0;
            // Argument order flips here: the dispatcher takes the object first and the message
            // type second.
            return m_dicDispatcher[strDispatcherKey].SendMsg(obj, msgType);
        }
        
        public static void SendMsg(int msgType, List<object> objs, string strDispatcherKey)
        {
            if (!m_dicDispatcher.ContainsKey(strDispatcherKey)) return;
            m_dicDispatcher[strDispatcherKey].SendMsg(objs, msgType);
        }
	
        public static void SendMsg(int iMsgType, object obj)
        {
            SendMsg(iMsgType, obj, m_strDefaultDispatcherKey);
        }
    
        public static void SendMsg(int iMsgType, List<object> objs)
        {
            SendMsg(iMsgType, objs, m_strDefaultDispatcherKey);
        }

        /// <summary>
        /// 发送带附加数据的消息，用于发送短连接请求
        /// </summary>
        public static void SendOtherMsg(int iMsgType, object obj, string otherData, int iTimeOut, int iReplayTime, string strDispatcherKey)
        {
            if (!m_dicDispatcher.ContainsKey(strDispatcherKey)) return;
            // The extra data, timeout and retry count are passed through unchanged to the
            // dispatcher.
            m_dicDispatcher[strDispatcherKey].SendMsg(obj, iMsgType, otherData, iTimeOut, iReplayTime);
        }
       
        public static void SendOtherMsg(int iMsgType, List<object> objs, string otherData, int iTimeOut, int iReplayTime, string strDispatcherKey)
        {
            if (!m_dicDispatcher.ContainsKey(strDispatcherKey)) return;
            m_dicDispatcher[strDispatcherKey].SendMsg(objs, iMsgType, otherData, iTimeOut, iReplayTime);
        }
       
        public static IDispatcher GetDispatcher(string strKey)
        {
            if (!m_dicDispatcher.ContainsKey(strKey)) return null;
            return m_dicDispatcher[strKey];
        }
        /// <summary>
        /// Closes the dispatcher and removes it. If it was the default, the default key still names
        /// it, so keyless sends do nothing afterwards.
        /// </summary>
        public static void DestorySocketDispatcher(string strKey)
        {
            IDispatcher ds = GetDispatcher(strKey);
            if (ds == null) return;
            ds.Close();
            m_dicDispatcher.Remove(strKey);
        }
        #endregion
    }
}
