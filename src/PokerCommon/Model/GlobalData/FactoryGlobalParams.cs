/*
 * Holds the login and server settings that the rest of the client reads through a shared instance,
 * such as user id, token, login type and version. The SetGameInfo overloads fill in the server
 * address and build the dispatcher keys from it. The socket overload derives the bull port as the
 * game port plus one and forms both keys as host:port, while the URL overload uses the URL itself
 * as the key.
 */
using System.Collections.Generic;

namespace PokerCommon.Model.GlobalData
{
    /// <summary>
    /// 全局参数的访问
    /// </summary>
    public class FactoryGlobalParams
    {
        //登陆参数文件
        public const string PARAM_FILE_NAME = "LobbyPar.dat";

        //红包活动id
        public const int ACTIVITY_ID = 5;
        //快乐点
        public const int HAPPY_POINT_ID = 3;

        //连接的回应端口
        public uint m_iPort = 0;
        //链接的内网端口
        public uint m_iIntranetPort = 0;
        //牛牛连接端口
        public uint m_iBullPort = 0;
        //牛牛连接的内网端口
        public uint m_iIntranetBullPort = 0;
        //玩家uid
        public int m_iUserId = 0;
        //玩家token
        public string m_strUserToken = null;
        //游戏id
        public int m_iGameId = 0;
        //登陆类型(1:标准联运账号密码登陆,2:连连联运登陆,3:丐帮通行证,4:游客)(默认为1)
        public int m_iLoginType = 0;
        //队列类型
        public int m_iNowVerType = 0;
        //包性
        public int m_iBuff = 0;
        //serverId
        public int m_iServerId = 0;
        //是否与中心服务器通过（地主同步大厅）
        public bool m_bLinkCentServer = false;

        //ip
        public string m_strIP = "";
        //key
        public string m_strKey = "";
        public string m_strIntranetIP = "";

        public string m_strUrl = "";
        public string m_strBakUrl = "";

        //牛牛key
        public string m_strBullKey = "";

        //房间号
        public int m_iRoomNum = 1;

        //网络标识
        public int m_iNetFlag = 1;

        //版本号
        public string m_strVersionNum = "V1.01";

        //登陆按钮相关参数
        public List<string> m_lisXmlParams = new List<string>();

        public List<string> m_lisCharter = new List<string>();

        //设置游戏服务器的信息
        public void SetGameInfo(string strIp, uint iPort, string strIntranetIp, uint iIntranetPort)
        {
            SetOnlyGameInfo(strIp, iPort, strIntranetIp, iIntranetPort);
            //设置游戏服务器的key
            m_strKey = strIp + ":" + iPort.ToString();
            // This relies on SetOnlyGameInfo having just set m_iBullPort; with host h and port
            // 8000 the keys come out as h:8000 and h:8001.
            m_strBullKey = strIp + ":" + m_iBullPort.ToString();
        }

        public void SetOnlyGameInfo(string strIp, uint iPort, string strIntranetIp, uint iIntranetPort)
        {
            m_strIP = strIp;
            m_iPort = iPort;
            // The bull port is always the matching game port plus one, for both the public and the
            // intranet address.
            m_iBullPort = iPort + 1;
            m_strIntranetIP = strIntranetIp;
            m_iIntranetPort = iIntranetPort;
            m_iIntranetBullPort = iIntranetPort + 1;
        }

        //设置游戏服务器的信息
        public void SetGameInfo(string strUrl, string strBakUrl)
        {
            m_strUrl = strUrl;
            // This overload leaves m_strBullKey as it was.
            m_strBakUrl = strBakUrl;
            //设置游戏服务器的key
            m_strKey = strUrl;
        }

    }
}
