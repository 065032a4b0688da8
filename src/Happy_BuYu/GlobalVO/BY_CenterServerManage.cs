/*
 * Loads the client's central settings. LoadFile reads the centerManager profile once to set the
 * run type, platform, agent, lobby version, test account and language, then LoadServerConfig reads
 * the server profile for the interface hosts and a chat server chosen by run type. LoadConfig
 * later hands the already assigned confData to each profile class's parser, once per process. The
 * URL helpers read web_url_N sections for the current run type. A run type equal to
 * run_type_amount counts as release, which decides the host used for rank and rule pages and the
 * direction in which GetReplaceURL rewrites hosts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Utilities;
using Happy_BuYu.Data;
using Happy_BuYu.Lobby;
using Happy_BuYu.Miner;

namespace Happy_BuYu.GlobalVO
{
public class BY_CenterServerManage
{
    /// <summary>
    /// The numeric values are fixed at 0, 4 and 5 rather than sequential, so casts from ints must
    /// use those numbers.
    /// </summary>
    public enum RUN_TIME : int
    {
        WINDOWS = 0,
        ANDROID = 4,
        IOS = 5,
    }

    /// <summary>
    /// LoadFile fills this by casting infull_type from the infull_info section directly, and an
    /// enum cast accepts numbers with no named member.
    /// </summary>
    public enum INFULL_TYPE
    {
        POKER = 0,
        TENCENT = 1,
        Line = 2,
    }
    /// <summary>
    /// The LanguageType_ names are aliases that share the values of the Type_ names, so there are
    /// four distinct values, matching the default languageTypeCount of 4.
    /// </summary>
    public enum LanguageType
    {
        Type_Chinese_Simplified,
        Type_Chinese_Traditional,
        Type_English,
        Type_Thai,
        LanguageType_Chinese = Type_Chinese_Simplified,
        LanguageType_ChineseTraditional = Type_Chinese_Traditional,
        LanguageType_English = Type_English,
        LanguageType_Vietnam = Type_Thai,
    }
    /// <summary>
    /// Mirrors BY_GlobalData.PidType numerically, so values can be cast between the two enums.
    /// </summary>
    public enum PidType
    {
        Guest = (int)BY_GlobalData.PidType.Type_Guest,
        Obnenix = (int)BY_GlobalData.PidType.Type_ObneNix,
    }

    private const string TAG = "BY_CenterServerManage ";
    public static INFULL_TYPE m_infullType = INFULL_TYPE.POKER;// 信图类型
    public static RUN_TIME m_runTime = RUN_TIME.WINDOWS; // 运行平台
    public static int m_iPlatform = 0;// 运行平台
    public static int m_iAgentID = 0;// 渠道ID
    public static LanguageType languageType = LanguageType.Type_Chinese_Simplified;
    public static int languageTypeCount = 4;
    public static List<OnlineNumDef> onlineNums = null;
    // 中心服务器定义
    //------------------------------------Server信息-------------------------------
    static private Utilities.ConfFileReader m_pFileServerInfo = new Utilities.ConfFileReader();
    //------------------------------------配置信息-------------------------------
    static private Utilities.ConfFileReader m_pFileCenterManagerInfo = new Utilities.ConfFileReader();
    /// <summary>
    /// Set at the start of LoadFile, before the file is read, so later calls skip the read and
    /// return true even when the first read failed.
    /// </summary>
    public static bool m_bReadManConfFile = false;
    /// <summary>
    /// Guards LoadConfig so the profile parsers run only once.
    /// </summary>
    static private bool m_bLoadAllConf = false;

    //--------------------------------中心服务器管理信息------------------------- 
    public static int run_type_amount = 3;
    /// <summary>
    /// Run type from the centerManager file unless a GameSet override is positive. It selects the
    /// test_user_info, message_server and web_url sections, and equality with run_type_amount marks
    /// release.
    /// </summary>
    public static int m_iRunType = 0;
    public static string m_szUserName = string.Empty;
    public static string m_szPassword = string.Empty;
    public static int m_iUserId = 0;
    public static string m_szUserToken = string.Empty;
    public static string m_s_strServerIP = string.Empty;
    public static int m_s_iPort = 0;

    public static string m_szDebugInterfaceUrl = string.Empty;
    public static string m_szReleaseInterfaceUrl = string.Empty;


    //聊天服server
    public static string m_szMessageServerIP = String.Empty;
    public static int m_iMessageServerPort = 0;

	// lobby版本
	public static string m_szLobbyVersion = string.Empty;

	//渔场列表信息
    public static Dictionary<int, List<FishLobbyInfoDef>> m_mapFishLobbyInfo = new Dictionary<int, List<FishLobbyInfoDef>>();

	// 详细配置
	public static BY_ConfGameData confData = null;

    public static bool m_bInit = false;

    public static bool LoadFile()
    {
        string szField = string.Empty;

        UnityEngine.Debug.Log("BY_CenterServerManage m_bReadManConfFile=" + m_bReadManConfFile);
        if (!m_bReadManConfFile)
        {
            m_bReadManConfFile = true;

            byte[] psFileContentm_pFileManConfInfo = BY_GlobalMethod.GetFileContent("BY/Common/Profiles/centerManager");
            if (null == psFileContentm_pFileManConfInfo)
            {
                Logger.LogError(TAG + String.Format("读取文件 centerManager 失败"));

                return false;
            }
            m_pFileCenterManagerInfo.Load(psFileContentm_pFileManConfInfo);

            szField = "run_type";
            m_iRunType = m_pFileCenterManagerInfo.GetInt(szField, "mb_run_type", 0);
            // Overrides apply in order, so a positive GameSet.m_iRunType wins over
            // m_iRunType_Debug, which wins over the file value; a value of 0 in either is ignored.
            if (GameSet.m_iRunType_Debug > 0)
            {
                m_iRunType = GameSet.m_iRunType_Debug;
            }
            if (GameSet.m_iRunType > 0)
            {
                m_iRunType = GameSet.m_iRunType;
            }
            m_iPlatform = m_pFileCenterManagerInfo.GetInt(szField, "platform_id", 2);
            m_iAgentID = m_pFileCenterManagerInfo.GetInt(szField, "agent_id", 247);
            m_szLobbyVersion = m_pFileCenterManagerInfo.GetString(szField, "lobby_version", "V2.0");
            //渠道设置必须是最后设置才是最正确的
            if (!string.IsNullOrEmpty(GameSet.m_szLobbyVersion))
            {
                m_szLobbyVersion = GameSet.m_szLobbyVersion;
            }
            run_type_amount = m_pFileCenterManagerInfo.GetInt(szField, "run_type_amount", 3);
            // The test account section follows the final run type, e.g. run type 2 reads
            // test_user_info2, so the overrides above must come first.
            szField = "test_user_info" + m_iRunType;
            m_szUserName = m_pFileCenterManagerInfo.GetString(szField, "user_name", string.Empty);
            m_szPassword = m_pFileCenterManagerInfo.GetString(szField, "password", string.Empty);
            m_iUserId = m_pFileCenterManagerInfo.GetInt(szField, "user_id", 0);
            m_szUserToken = m_pFileCenterManagerInfo.GetString(szField, "user_token", string.Empty);
            m_s_strServerIP = m_pFileCenterManagerInfo.GetString(szField, "direct_connect_gs_ip", string.Empty);
            m_s_iPort = m_pFileCenterManagerInfo.GetInt(szField, "direct_connect_gs_port", 0);

            UnityEngine.Debug.Log("BY_CenterServerManage 直连IP=" + m_s_strServerIP);
            UnityEngine.Debug.Log("BY_CenterServerManage 直连PORT=" + m_s_iPort);


            UnityEngine.Debug.Log("BY_CenterServerManage m_iRunType=" + m_iRunType + " ," + m_szLobbyVersion);
            // 信图类型
            int iFull = m_pFileCenterManagerInfo.GetInt("infull_info", "infull_type", 0);
            m_infullType = (INFULL_TYPE)iFull;

            szField = "languageInfo";
            languageType = (LanguageType)m_pFileCenterManagerInfo.GetInt(szField, "languageType", 0);
            languageTypeCount = m_pFileCenterManagerInfo.GetInt(szField, "languageTypeCount", 4);

            UnityEngine.Debug.Log("BY_CenterServerManage 语言类型=" + languageType + ",languageTypeCount=" + languageTypeCount);

            // Must follow the run type assignment, because the chat server section name is built
            // from it.
            LoadServerConfig();
        }

        return true;
    }
    public static bool LoadConfig()
    {
        if (m_bLoadAllConf)
            return true;

        // A missing confData is only logged; the parsers below still receive null.
        if (confData == null)
        {
            UnityEngine.Debug.LogError("BY_CenterServerManage LoadConfig() confData == null");

        }

        // Set before parsing, so if a parser throws, the remaining parsers never run and later
        // calls still return true.
        m_bLoadAllConf = true;

        // Every parser below reads the same confData object, which the caller must assign before
        // this call.
        BY_FishProfiles.ParseConf(confData);
        BY_GameLevelProfiles.ParseConfig(confData);
        BY_LoadTipsProfiles.ParseConfig(confData);
        BY_PropManage.ParseConfig(confData);
        BY_RoomProfiles.ParseConfig(confData);
        BY_ShopProfiles.ParseConfig(confData);
        BY_SkillProfiles.ParseConfig(confData);
        BY_SpecialGunProfiles.ParseConfig(confData);
        BY_VipProfiles.ParseConfig(confData);
        BY_OperationProfiles.ParseConfig(confData);
        BY_LotteryProfiles.ParseConf(confData);
        BY_QQGroupProfiles.ParseConfig(confData);
        BY_MatchProfiles.ParseConf(confData);
        BY_TestProfiles.ParseConfig(confData);
        BY_CustomServiceProfiles.ParseConfig(confData);
        BY_ActivityProfiles.ParseConfig(confData);
        BY_VersionProfiles.ParseConfig(confData);
        UIManager.ParseConfig(confData);
        BY_ExchangeProfiles.ParseConfig(confData);
        EverydayLoginGiftData.ParseConfig(confData);
        DayTask.ParseConfig(confData);
        WeekTask.ParseConfig(confData);
        GrowTask.ParseConfig(confData);
        NewTask.ParseConfig(confData);
        BY_SpecialGroundProfiles.ParseConfig(confData);
        ShareData.ParseConfig(confData);
        AO_Data.ParseConfig(confData);
        BY_GoldenMinerData.ParseConfig(confData);
        BY_GoldenMinerData.ParseConfig2(confData);
        BY_GoldenMinerData.ParseConfig3(confData);
        BY_GoldenMinerData.ParseConfig4(confData);
        BY_GoldenMinerData.ParseConfig5(confData);
        BY_SpeedMatchProfile.ParseConfig(confData);
        Conf_Money.ParseConf(confData);
        TextLib.ParseConf(confData);
        PicLib.ParseConf(confData);
        MusicLib.ParseConf(confData);
        GameSet.ParseConf(confData);
        AQ_Data.ParseConfig(confData);
        BY_GlobalData.LoadMaskWord();
        FactionData.ParseConfig(confData);

        return true;
    }

    /// <summary>
    /// 不需要编辑器直接加载的
    /// </summary>
    public static void LoadServerConfig()
    {
        UnityEngine.Debug.Log("BY_CenterServerManage LoadServerConfig");

        byte[] psFileContentm_pFileManConfInfo = BY_GlobalMethod.GetFileContent("Txt/server");
        if (null == psFileContentm_pFileManConfInfo)
        {
            Logger.LogError(TAG + String.Format("读取文件 server 失败"));

            return;
        }
        // A fresh reader replaces the previous one, so a second call reloads the file instead of
        // merging into the old contents.
        m_pFileServerInfo = new Utilities.ConfFileReader();
        m_pFileServerInfo.Load(psFileContentm_pFileManConfInfo);

        // Each value falls back to a built-in default when its key is absent, so both hosts are
        // non-empty after a successful read; they stay empty when the file cannot be read.
        m_szDebugInterfaceUrl = m_pFileServerInfo.GetString("web_url_14", "interface_url", "testinterface.game.example");
        m_szReleaseInterfaceUrl = m_pFileServerInfo.GetString("web_url_16", "interface_url", "interface.game.example");

        //聊天service地址
        m_szMessageServerIP = m_pFileServerInfo.GetString("message_server_" + m_iRunType, "server_ip", "chat.game.example");
        m_iMessageServerPort = m_pFileServerInfo.GetInt("message_server_" + m_iRunType, "server_port", 5601);
    }


    /*-----------------------------------------------------------------------------------------
     函数名 : GetLocalTestIPConfInfo
     描述   : 获取iIPConfIndex位置的本地测试IP参数

     输入   : iIPConfIndex - 被索引的IP位置(index from 1)
     输出   : 无
     返回   : 如果索引的位置没有有效IP，返回NULL；反之，返回该结构
     备注   : 无
	-----------------------------------------------------------------------------------------*/
    public static FishLobbyInfoDef GetLocalTestIPConfInfo(int iIPConfIndex)
    {
        // Only run type 1 uses local test lobbies; every other run type gets null. For run type 1
        // a new object is always returned, holding an empty IP and zeros when local_test_ipN lacks
        // the keys.
        if (m_iRunType != 1)
        {
            return null;
        }

        FishLobbyInfoDef pLostOdd = new FishLobbyInfoDef();

        string szField = string.Format("local_test_ip{0}", iIPConfIndex);

        pLostOdd.szServerIp = m_pFileCenterManagerInfo.GetString(szField, "test_ip", string.Empty);
        pLostOdd.iServerPort = m_pFileCenterManagerInfo.GetInt(szField, "test_port", 0);
        pLostOdd.iServerId = m_pFileCenterManagerInfo.GetInt(szField, "test_serverID", 0);
        return pLostOdd;
    }


    public static string GetWebUrl()
    {
        string szUrl = string.Empty;
        // Run types outside 1..run_type_amount get an empty string without a file lookup; the same
        // range check guards the other web_url getters below.
        if (m_iRunType >= 1 && m_iRunType <= run_type_amount)
        {
            szUrl = m_pFileCenterManagerInfo.GetString(string.Format("web_url_{0}", m_iRunType), "url_1", string.Empty);
        }
        return szUrl;
    }

    public static string GetGameRecordUrl()
    {
        string szUrl = string.Empty;
        if (m_iRunType >= 1 && m_iRunType <= run_type_amount)
        {
            szUrl = m_pFileCenterManagerInfo.GetString(string.Format("web_url_{0}", m_iRunType), "gameRecordUrl", string.Empty);
        }
        return szUrl;
    }
    public static string GetWebUrl_Tss()
    {
        string szUrl = GetWebUrl();
        int iNum = szUrl.IndexOf("/data/");

        String szNewUrl = szUrl.Substring(0, iNum) + "/data/ut.do";
        return szNewUrl;
    }

    public static string GetWebMainUrl()
    {
        string webUrl = GetWebUrl();
        if (string.IsNullOrEmpty(webUrl))
        {
            return string.Empty;
        }
        int schemeEnd = webUrl.IndexOf("://");
        string scheme = schemeEnd >= 0 ? webUrl.Substring(0, schemeEnd + 3) : "http://";
        string url = schemeEnd >= 0 ? webUrl.Substring(schemeEnd + 3) : webUrl;
        int num = url.IndexOf('/');
        return scheme + (num >= 0 ? url.Substring(0, num) : url);
    }

    public static string GetWebBackUrl()
    {
        string szUrl = string.Empty;
        if (m_iRunType >= 1 && m_iRunType <= run_type_amount)
        {
            szUrl = m_pFileCenterManagerInfo.GetString(string.Format("web_url_{0}", m_iRunType), "url_back_1", string.Empty);
        }
        return szUrl;
    }

    public static string GetConfUrl()
    {
        string szUrl = string.Empty;
        if (m_iRunType >= 1 && m_iRunType <= run_type_amount)
        {
            szUrl = m_pFileCenterManagerInfo.GetString(string.Format("web_url_{0}", m_iRunType), "url_conf", string.Empty);
        }
        return szUrl;
    }

    public static string GetDownLoadImageUrl()
    {
        string szUrl = string.Empty;
        if (m_iRunType >= 1 && m_iRunType <= run_type_amount)
        {
            szUrl = m_pFileCenterManagerInfo.GetString(string.Format("web_url_{0}", m_iRunType), "everydayloginDownLoadImageUrl", string.Empty);
        }
        return szUrl;
    }

    public static string GetFastMatchRuleUrl()
    {
        string szUrl = string.Empty;
        // Only the highest run type uses the release host; every other run type, including 0, gets
        // the test host. The lang value is the enum's name as text, not its number.
        if (m_iRunType == run_type_amount)
        {
            szUrl = "https://interface.game.example/rule/rule.html?lang=" + languageType;
        }
        else
        {
            szUrl = "https://testinterface.game.example/rule/rule.html?lang=" + languageType;
        }
        return szUrl;
    }


    public static string GetRankURL(int iUserID, string szUserToken)
    {
        string szUrl = string.Empty;
        // Uses the same release test as GetFastMatchRuleUrl. The user id and token are appended to
        // the query unchanged, without URL escaping.
        if (m_iRunType == run_type_amount)
        {
            szUrl = "https://interface.game.example/game/ranklogin.do?userId=" + iUserID + "&userToken=" + szUserToken;
        }
        else
        {
            szUrl = "https://testinterface.game.example/game/ranklogin.do?userId=" + iUserID + "&userToken=" + szUserToken;
        }
        return szUrl;
    }

    public static string GetReplaceURL(string oldURL)
    {
        // Swaps interface hosts by plain substring replacement anywhere in the URL. The release
        // run type turns the debug host into the release host, and any other run type does the
        // reverse. Both hosts must be non-empty, because string.Replace throws on an empty search
        // string; LoadServerConfig sets them.
        if (m_iRunType == run_type_amount)
        {
            //是测试服务器的话替换Urlly
            oldURL = oldURL.Replace(m_szDebugInterfaceUrl, m_szReleaseInterfaceUrl);
        }
        else
        {
            //是正式服务器的话替换Urlly
            oldURL = oldURL.Replace(m_szReleaseInterfaceUrl, m_szDebugInterfaceUrl);
        }
        return oldURL;
    }

    /// <summary>
    /// Hands back, through the ref parameters, the test account values read by LoadFile.
    /// </summary>
    public static void GetUserInfo(ref int iUserId, ref string strUserToken)
    {
        iUserId = m_iUserId;
        strUserToken = m_szUserToken;

    }

    public static int GetRunType()
    {
        return m_iRunType;

    }
}

/*-----------------------------------------------------------------------------------------
 类名   : FishLobbyInfoDef
 描述   : 单个大厅信息
 备注   : 无
-----------------------------------------------------------------------------------------*/
public class FishLobbyInfoDef
{
    public string szServerIp = String.Empty;		// 大厅服务器IP
    public int iServerId = 0;						// 大厅服务器ID
    public int iServerPort = 0;						// 大厅服务器端口
    public string szIntranetIp = String.Empty;		// 内部IP
    public int iIntranetPort = 0;					// 内部端口
    public int iRoomId = 0;							// 固定房间ID
    public int iMinMoneyLimit = 0;					// 最小金币限制
    public int iMaxMoneyLimit = 0;					// 最大金币限制
    public Int16 sChecked = 0;						// 检查获取的VIP信息，做保留
    /// <summary>
    /// A fixed 50-element buffer created with each instance.
    /// </summary>
    public sbyte[] szVipType = new sbyte[50];		// 渔场类型 
    public Int16 sIfFreeRoom = 0;					// 渔场类型
    public int iBasePoint = 0;						// 房间倍率
    public int iBegineTime = 0;						// 活动开始时间
    public int iEndTime = 0;						// 活动结束时间
    public Int16 sRoomOnLineNum = 0;             	// 房间在线人数
}
}
