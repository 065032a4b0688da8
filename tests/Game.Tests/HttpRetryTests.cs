/*
 * Checks that when the main lobby URL cannot be reached, the HTTP dispatch center resends the
 * request to the backup URL. The reply must then reach a registered mediator as if nothing had
 * failed. The main URL points at a port with no listener and the backup at a LobbyWeb on the
 * Server. The test pumps engine frames until the mediator has a message or 20 seconds pass.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameServer;
using Happy_BuYu.BaseLogic;
using Happy_BuYu.Login;
using Happy_BuYus.Util;
using PokerCommon.MsgIntercept.Interface;
using PokerCommon.Net.HttpImpl;
using PokerCommon.Util;
using PokerUtil;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HttpRetryTests
    {
        /// <summary> Collects what the dispatch center hands to the scene's mediators. </summary>
        class Probe : IGameLogicMediator
        {
            public readonly List<int> m_lisMsg = new List<int>();
            public readonly List<string> m_lisInside = new List<string>();
            public byte[] m_lastMsg;

            public void HandleNetMsg(int iMsgType, byte[] pMsg, int iLen, string key)
            {
                m_lisMsg.Add(iMsgType);
                m_lastMsg = pMsg;
            }

            public void HandleInsideMsg(string strMsgType, object msgContent)
            {
                m_lisInside.Add(strMsgType);
            }

            public void UpdateFiftyMs()
            {
            }
        }

        /// <summary>
        /// Binds port 0 so the system picks a free port, reads that port and stops listening, which
        /// leaves a port with no listener for the main URL.
        /// </summary>
        static int ClosedPort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        [Fact]
        public void ARequestTheMainUrlCannotTakeIsSentAgainToTheBackupUrl()
        {
            Lobby.ResetEngine();
            Server server = new Server();
            using (LobbyWeb backup = new LobbyWeb(server, 0))
            {
                LoginApi.Register(server, backup);
                string key = "http://127.0.0.1:" + ClosedPort() + "/data/lobby.do?hex=";
                DispatcherInitInfo info = new DispatcherInitInfo();
                info.m_type = DispatcherInitInfo.DispathcerType.HTTP;
                info.m_dispatcherKey = key;
                info.m_aesDec = new BY_HttpAesDecMd5();
                info.m_logicDataBale = new HttpLogicDataPackDefault(0, string.Empty);
                info.m_httpDataPack = new HttpDataPackDefault();
                info.m_strURL = key;
                // Only the backup URL points at the running LobbyWeb.
                info.m_strBakURL = "http://127.0.0.1:" + backup.Port + "/data/lobby.do?hex=";

                Probe probe = new Probe();
                BY_SimpleMsgDispatchCenter center = new GameObject("dispatch").AddComponent<BY_SimpleMsgDispatchCenter>();
                center.Init(info);
                center.AddMediator(probe);
                center.StartAction(true);
                DispatcherUtil.SendMsg(2, new VersionCheckReqDef());

                // The loop calls EngineHost.Frame between short sleeps, so the dispatch center
                // gets frames to run in until the probe has a message or 20 seconds have passed.
                Stopwatch sw = Stopwatch.StartNew();
                while (probe.m_lisMsg.Count == 0 && sw.ElapsedMilliseconds < 20000)
                {
                    EngineHost.Frame();
                    Thread.Sleep(5);
                }
                // Exactly one message, of type 2 as sent, with iResult 0 and no socketNotLink
                // notice: the failed main URL never surfaced to the mediator.
                Assert.Equal(new[] { 2 }, probe.m_lisMsg);
                Assert.Equal(0, XConvert.ToObject<VersionCheckResDef>(probe.m_lastMsg).iResult);
                Assert.DoesNotContain("socketNotLink", probe.m_lisInside);
            }
        }
    }
}
