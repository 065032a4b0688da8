using System.Runtime.InteropServices;
using UnityEngine;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalDefine;
using Happy_BuYu.Lobby;
using PokerCommon.Model.Msg;
using PokerCommon.Util;

/// <summary>
/// Heartbeat to the web API: while started, a CMDDef.UDP_HEART_REQ request goes out every
/// HEART_TIME seconds on the scene's HTTP dispatcher (the fish interface key in the game scene,
/// the lobby key otherwise). BY_LbHttpMsgReq counts what was sent and answered.
/// </summary>
public class CHeart : MonoBehaviour
{
    private const string TAG = "CHeart ";
    private const float HEART_TIME = 60f;

    [StructLayout(LayoutKind.Sequential)]
    private class HeartReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }

    private static CHeart self;

    public static void StartSendHeart()
    {
        if (self != null)
        {
            return;
        }
        GameObject go = new GameObject("CHeart");
        DontDestroyOnLoad(go);
        self = go.AddComponent<CHeart>();
        self.InvokeRepeating("SendHeart", HEART_TIME, HEART_TIME);
    }

    public static void StopSendHeart()
    {
        if (self == null)
        {
            return;
        }
        self.CancelInvoke("SendHeart");
        Destroy(self.gameObject);
        self = null;
    }

    /// <summary>
    /// 心跳回应
    /// </summary>
    public static void NetResultDo_Heart(byte[] pMsg)
    {
        BY_LbHttpMsgReq.m_iCReciveHeartTestCount++;
    }

    private void SendHeart()
    {
        BY_GameGlobalParam gameParams = GDUtil.globalParamsAll.ContainsKey(Application.loadedLevelName) ? GDUtil.globalParams as BY_GameGlobalParam : null;
        string strKey;
        if (gameParams != null)
        {
            strKey = gameParams.m_strFishHttpKey;
        }
        else if (GDUtil.globalParamsAll.ContainsKey(Application.loadedLevelName))
        {
            strKey = GDUtil.globalParams.m_strKey;
        }
        else
        {
            return;
        }
        BY_LbHttpMsgReq.m_iCSendHeartTestCount++;
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "SendHeart() count=" + BY_LbHttpMsgReq.m_iCSendHeartTestCount + ",key=" + strKey);
        }
        DispatcherUtil.SendMsg(CMDDef.UDP_HEART_REQ, new HeartReqDef(), strKey);
    }
}
