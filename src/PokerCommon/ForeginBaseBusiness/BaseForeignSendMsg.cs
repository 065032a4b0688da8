/*
 * Static send helpers for the foreign build that take a version and a dispatcher key;
 * SendActiveReq also takes an agent id and writes a log line.
 */
using PokerCommon.Model.GlobalData;
using PokerCommon.Model.Msg;
using PokerCommon.Util;
using UnityEngine;


using Sdk;


namespace PokerCommon.ForeginBaseBusiness
{
	 //消息发送工具类
public class BaseForeignSendMsg
{
    public static void SendActiveReq(int iAgentId, string szVersion, string sKey)
    {
        Debug.Log("SendActiveReq");
    }

    public static void SendVersionCheckReq(string szVersion, string sKey)
    {
    }
}
}
