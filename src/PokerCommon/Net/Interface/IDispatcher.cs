using System;
using System.Collections.Generic;

namespace PokerCommon.Net.Interface
{
    /// <summary>
    /// One connection (TCP socket or HTTP request queue) registered in DispatcherUtil by key.
    /// Received messages and link status changes are queued and polled by the dispatch center.
    /// </summary>
    public interface IDispatcher
    {
        bool Connect(string strHost, uint iPort, AsyncCallback callBack);

        bool Connect(string strUrl, string strBakUrl);

        bool IsConnect();

        int SendMsg(object obj, int iType);

        int SendMsg(object obj, int iType, string otherData);

        int SendMsg(object obj, int iType, string otherData, int iTimeOut, int iReplayTime);

        int SendMsg(List<object> objs, int iType);

        int SendMsg(List<object> objs, int iType, string otherData);

        int SendMsg(List<object> objs, int iType, string otherData, int iTimeOut, int iReplayTime);

        void ChangeConnect(string strUrl, string strBakURL);

        void ChangeConnect(string strHost, uint iPort, string strIntranetHost, uint iIntranetPort);

        Decompression GetMsg();

        SocketStatusInfo GetSocketStatus();

        void LockMsg();

        void UnlockMsg();

        void Close();

        bool IsProxy();

        void SetProxyServerInfo(List<string> proxyIpArr, List<int> proxyPortArr, string aimIp, int aimPort);
    }
}
