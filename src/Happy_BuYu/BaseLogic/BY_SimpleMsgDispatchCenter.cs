/*
 * Connects game logic to one network channel: Init builds the transport, AddCommand and
 * AddMediator collect listeners, and StartAction registers and connects; until StartAction runs,
 * Update does nothing. Listeners are called in list order, commands before mediators, and each
 * call is wrapped so a listener that throws is logged and the rest still get the message. Update
 * empties the transport's queues completely each frame, so listeners run inside Unity's frame
 * loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Net;
using PokerCommon.Net.Interface;
using PokerCommon.Net.Defaultimpl;
using PokerCommon.Util;

namespace Happy_BuYu.BaseLogic
{
    /// <summary>
    /// Owns one connection (TCP SocketDispatcher or HTTP HttpDispatcher) and hands what it
    /// receives to the registered commands, then mediators. Each frame it first delivers every
    /// queued network message (HandleNetMsg with this dispatcher's key), then every queued link
    /// status as an inside message (its status string, e.g. "socketLinkSuccess",
    /// "socketNotLink", "socketError", "baseErrorInfo", "socketProxy", "socketNormal", with the
    /// status content), then UpdateFiftyMs once 50 ms have passed since the last tick.
    /// It is also the InsideMsgUtil receiver for its key.
    /// </summary>
    public class BY_SimpleMsgDispatchCenter : MonoBehaviour, IHandleMsgDispatcher
    {
        private const string TAG = "BY_SimpleMsgDispatchCenter ";
        /// <summary>
        /// The 50 ms tick expressed in seconds, to compare with realtimeSinceStartup.
        /// </summary>
        private const float FIFTY_MS = 0.05f;

        private DispatcherInitInfo m_initInfo;
        private IDispatcher m_dispatcher;
        /// <summary>
        /// Empty until Init; the key names this centre in DispatcherUtil and InsideMsgUtil and is
        /// passed to every HandleNetMsg.
        /// </summary>
        private string m_strKey = string.Empty;

        /// <summary>
        /// Null entries are skipped during dispatch, not removed.
        /// </summary>
        private List<IGameLogicCommand> m_lisCommands = new List<IGameLogicCommand>();
        private List<IGameLogicMediator> m_lisMediators = new List<IGameLogicMediator>();

        /// <summary>
        /// False until StartAction, so Update neither polls nor ticks before the dispatcher is
        /// registered and connected.
        /// </summary>
        private bool m_bStart = false;
        /// <summary>
        /// Reset in StartAction, so the first tick comes 50 ms after starting.
        /// </summary>
        private float m_fLastFiftyMsTime;

        /// <summary>
        /// Creates the dispatcher; it is registered and connected only by StartAction.
        /// </summary>
        public void Init(DispatcherInitInfo initInfo)
        {
            // StartAction reads m_initInfo later, so Init must run first.
            m_initInfo = initInfo;
            m_strKey = initInfo.m_dispatcherKey;
            if (initInfo.m_type == DispatcherInitInfo.DispathcerType.HTTP)
            {
                // The HTTP dispatcher is a component on this GameObject and receives the codec
                // objects as given, without the defaults the socket branch supplies.
                HttpDispatcher httpDispatcher = gameObject.AddComponent<HttpDispatcher>();
                httpDispatcher.Init(m_strKey, initInfo.m_aesDec, initInfo.m_httpDataPack, initInfo.m_logicDataBale);
                m_dispatcher = httpDispatcher;
            }
            else
            {
                // Defaults replace a null decryptor or logic packer for sockets.
                IAesDec aesDec = initInfo.m_aesDec != null ? initInfo.m_aesDec : new AesDecDefault();
                ILogicDataPack logicDataPack = initInfo.m_logicDataBale != null ? initInfo.m_logicDataBale : new LogicDataPackDefault();
                // DataPackDefault always frames the socket data; only decryption and logic packing
                // are configurable.
                SocketDispatcher socketDispatcher = new SocketDispatcher(m_strKey, aesDec, new DataPackDefault(), logicDataPack);
                // The proxy target is the intranet address, or the connect address when none is given.
                bool bNoIntranet = string.IsNullOrEmpty(initInfo.m_strIntranetIp);
                socketDispatcher.SetProxyServerInfo(initInfo.ipArr_Proxp, initInfo.portArr_Proxy
                                                    , bNoIntranet ? initInfo.m_strIp : initInfo.m_strIntranetIp
                                                    , (int)(bNoIntranet ? initInfo.m_iPort : initInfo.m_iIntranetPort));
                m_dispatcher = socketDispatcher;
            }
        }

        public void AddCommand(List<IGameLogicCommand> lisCommands)
        {
            // No duplicate check: adding the same command twice delivers every message to it
            // twice. Listeners added after StartAction receive from the next dispatch on.
            m_lisCommands.AddRange(lisCommands);
        }

        public void AddCommand(IGameLogicCommand command)
        {
            m_lisCommands.Add(command);
        }

        public void AddMediator(List<IGameLogicMediator> lisMediators)
        {
            m_lisMediators.AddRange(lisMediators);
        }

        public void AddMediator(IGameLogicMediator mediator)
        {
            m_lisMediators.Add(mediator);
        }

        /// <summary>
        /// Registers the dispatcher in DispatcherUtil and this center in InsideMsgUtil under the
        /// key (as the defaults when bDefault), then connects.
        /// </summary>
        public void StartAction(bool bDefault)
        {
            // The default pair is used by callers that name no key; otherwise both are registered
            // under m_strKey.
            if (bDefault)
            {
                DispatcherUtil.RegisterDefaultDispatcher(m_strKey, m_dispatcher);
                InsideMsgUtil.RegisterDefaultHandleMsgDispatcher(this);
            }
            else
            {
                DispatcherUtil.RegisterDispatcher(m_strKey, m_dispatcher);
                InsideMsgUtil.RegisterHandleMsgDispatcher(this);
            }
            // Set before Connect, so statuses queued while connecting are drained by the next
            // Update.
            m_bStart = true;
            m_fLastFiftyMsTime = Time.realtimeSinceStartup;

            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "StartAction() key=" + m_strKey + ",type=" + m_initInfo.m_type + ",default=" + bDefault);
            }
            // HTTP connects with a main and a backup URL, sockets with address and port.
            if (m_initInfo.m_type == DispatcherInitInfo.DispathcerType.HTTP)
            {
                m_dispatcher.Connect(m_initInfo.m_strURL, m_initInfo.m_strBakURL);
            }
            else
            {
                m_dispatcher.Connect(m_initInfo.m_strIp, m_initInfo.m_iPort, null);
            }
        }

        private void Update()
        {
            if (!m_bStart || m_dispatcher == null)
            {
                return;
            }

            // Loops until GetMsg returns null, so everything queued so far is delivered this
            // frame.
            Decompression msg = m_dispatcher.GetMsg();
            while (msg != null)
            {
                HandleMsgDispatcher(msg.iMsgType, msg.pMsg, msg.iLen);
                msg = m_dispatcher.GetMsg();
            }

            SocketStatusInfo status = m_dispatcher.GetSocketStatus();
            while (status != null)
            {
                HandleInteralMsgDispatcher(status.m_strMsgType, status.m_content);
                status = m_dispatcher.GetSocketStatus();
            }

            float fNow = Time.realtimeSinceStartup;
            // Fires at most once per frame: with frames 100 ms apart there is one call per frame,
            // not two, and the reference time jumps to now.
            if (fNow - m_fLastFiftyMsTime >= FIFTY_MS)
            {
                m_fLastFiftyMsTime = fNow;
                UpdateFiftyMs();
            }
        }

        private void UpdateFiftyMs()
        {
            for (int i = 0; i < m_lisCommands.Count; i++)
            {
                if (m_lisCommands[i] == null) continue;
                try
                {
                    m_lisCommands[i].UpdateFiftyMs();
                }
                catch (Exception e)
                {
                    Debug.LogError(TAG + "UpdateFiftyMs() " + e);
                }
            }
            for (int i = 0; i < m_lisMediators.Count; i++)
            {
                if (m_lisMediators[i] == null) continue;
                try
                {
                    m_lisMediators[i].UpdateFiftyMs();
                }
                catch (Exception e)
                {
                    Debug.LogError(TAG + "UpdateFiftyMs() " + e);
                }
            }
        }

        #region IHandleMsgDispatcher
        public string GetKey()
        {
            return m_strKey;
        }

        /// <summary>
        /// Also the entry point InsideMsgUtil uses for inside messages sent to this key; the method
        /// name is spelled as the interface declares it.
        /// </summary>
        public void HandleInteralMsgDispatcher(string strMsgType, object msgContent)
        {
            for (int i = 0; i < m_lisCommands.Count; i++)
            {
                if (m_lisCommands[i] == null) continue;
                try
                {
                    m_lisCommands[i].HandleInsideMsg(strMsgType, msgContent);
                }
                catch (Exception e)
                {
                    Debug.LogError(TAG + "HandleInsideMsg(" + strMsgType + ") " + e);
                }
            }
            for (int i = 0; i < m_lisMediators.Count; i++)
            {
                if (m_lisMediators[i] == null) continue;
                try
                {
                    m_lisMediators[i].HandleInsideMsg(strMsgType, msgContent);
                }
                catch (Exception e)
                {
                    Debug.LogError(TAG + "HandleInsideMsg(" + strMsgType + ") " + e);
                }
            }
        }

        /// <summary>
        /// The key is passed on so a listener added to several centres can tell which connection a
        /// message came from.
        /// </summary>
        public void HandleMsgDispatcher(int iMsgType, byte[] pMsg, int iLen)
        {
            for (int i = 0; i < m_lisCommands.Count; i++)
            {
                if (m_lisCommands[i] == null) continue;
                try
                {
                    m_lisCommands[i].HandleNetMsg(iMsgType, pMsg, iLen, m_strKey);
                }
                catch (Exception e)
                {
                    Debug.LogError(TAG + "HandleNetMsg(" + iMsgType + ") key=" + m_strKey + " " + e);
                }
            }
            for (int i = 0; i < m_lisMediators.Count; i++)
            {
                if (m_lisMediators[i] == null) continue;
                try
                {
                    m_lisMediators[i].HandleNetMsg(iMsgType, pMsg, iLen, m_strKey);
                }
                catch (Exception e)
                {
                    Debug.LogError(TAG + "HandleNetMsg(" + iMsgType + ") key=" + m_strKey + " " + e);
                }
            }
        }
        #endregion
    }
}
