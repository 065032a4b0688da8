/*
 * Holds the game's process-wide state as static fields: login identity and server endpoints, lobby
 * wallet and inventory, in-game player values, club data and the client-to-server clock offset.
 * LBSetGlobalDate copies a lobby player node into these statics, and LBGetGlobalDate writes them
 * back into a node, so the node and the statics trade the same fields in opposite directions.
 * PlayerPrefs holds per-user settings under keys that end in m_iUserId: quality, the relief
 * timestamp and the daily-use totals. Set m_iUserId before using those helpers. Clear resets
 * session, club and UI state at logout. The daily-use helpers only act for one agent id, and
 * LoadPrefsData_TodayUse must run before AddValue_TodayUse or IsOver_TodayUse, because it
 * allocates their arrays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Happy_BuYu.Lobby;
using Sdk;
using Happy_BuYu.Game;
using Happy_BuYu.Util;
using PokerCommon.Model.Msg;
using PokerCommon.Util;
using Debug = UnityEngine.Debug;

namespace Happy_BuYu.GlobalVO
{
    /// <summary>
    /// 大厅参数数据定义
    /// 不可手动实例化，需要将值赋值给BY_LBGlobalParam 中相应的静态变量
    /// </summary>
    public class BY_GlobalData
    {
        private const string TAG = "BY_GlobalData ";

        /// <summary>
        /// 切换场景所需要的数据
        /// </summary>
        public static string[] unitySceneNameArr = { "BY_Login_Facebook", "BY_Lobby", "BY_Game"}; //各个页面的名字（场景名字）
        /// <summary>
        /// Both arrays are indexed by the State_Game values 0..2, so entry order must match the
        /// enum; GetGameState reads unitySceneNameArr[1] and [2] to recognise the lobby and game
        /// scenes.
        /// </summary>
        public static string[] stateNameArr = { "登录", "大厅", "渔场" };                          //各个页面的名字（播放数据统计用）

        public const int g_iFishBoardW = 1200;
        public const int g_iFishBoardH = 720;

        #region 界面界面文字加色
        public static string CTBLUE = "[0187FC]";             //淡蓝
        public static string CTGRAY = "[D7D7D7]";             //灰白
        #endregion

        public static List<string> ipArr_Proxp; //跳转到别的Ip
        public static List<int> portArr_Proxy; //跳转到别的端口
        /// <summary>
        /// Screen.width and Screen.height are read once, when the class is first initialised, so
        /// these fields keep that first size and do not follow later resolution or orientation
        /// changes.
        /// </summary>
        public static int w_Screen = Screen.width;
        public static int h_Screen = Screen.height;
        public static bool g_bLineVerify = false;                                   //是否向LINE请求验证

        #region  登陆状态

        public static bool g_bAuthenSuccess = false;
        
        public static bool g_bReturnFromGame = false;                               //是否由捕鱼回到登录界面

        public static bool isBackLobbyFromFishScene;

        /// <summary>
        /// State_Login, State_Lobby and State_Game take 0, 1 and 2 from implicit numbering, and
        /// those values double as indices into unitySceneNameArr and stateNameArr.
        /// </summary>
        public enum State_Game
        {
            State_No = -1,                   //不知道

            State_Login,                     //登陆界面

            State_Lobby,                     //大厅界面

            State_Game,                      //游戏界面

            /// <summary>
            /// These two are aliases, not new states: Unknow_Field equals State_Login (0) and
            /// State_Fishing equals State_Game (2), so a switch over the enum cannot list both
            /// names of a pair.
            /// </summary>
            Unknow_Field = State_Login,
            State_Fishing = State_Game
        }
        #endregion

        #region 登陆数据
        public const int g_iGameId = 249;
        public const string g_company = "";
        public const string g_game = "千炮捕鱼";
        public const string g_appId = "YOUR_QQ_APP_ID";
        public const string g_load_ui_path = "Common/uiRoot/prefab/UILoadRoot";

        /// <summary>
        /// 用户数据
        /// </summary>
        public static int m_iUserId = 0;

        /// <summary>
        /// 用户Token,重连需要用
        /// </summary>
        public static string m_szUserToken = string.Empty;

        /// <summary>
        /// 用户登录名
        /// </summary>
        public static string m_szUserName = string.Empty;

        /// <summary>
        /// 用户登录的密码
        /// </summary>
        public static string m_szPassword = string.Empty;

        /// <summary>
        /// 用户昵称
        /// </summary>
        public static string m_szNickName = string.Empty;

        /// <summary>
        /// 用户是否第一次登陆
        /// </summary>
        public static int m_firstLogin = 0;

        /// <summary>
        /// 用户vip租
        /// </summary>
        public static int g_iUserVipType = 0;

        public static int m_iNowVipExp = 11;
        public static int m_iNowVipLevel = 2;
        public static int m_iVipTotalExp = 130;

        public static string macAddress;

        /// <summary>
        /// 登陆ip
        /// </summary>
        public static string m_szIp = string.Empty;
        /// <summary>
        /// 登陆端口
        /// </summary>
        public static uint m_iPort = 0;
        public static string g_szIntranetIp = string.Empty;
        public static int g_iIntranetPort = 0;
        /// <summary>
        /// 比赛ip
        /// </summary>
        public static string g_szMatchIp = string.Empty;
        /// <summary>
        /// 比赛端口
        /// </summary>
        public static int g_iMatchPort = 0;

        /// <summary>
        /// 比赛内网ip
        /// </summary>
        public static string g_szMatchIntranetIp = string.Empty;
        /// <summary>
        /// 比赛内网端口
        /// </summary>
        public static int g_iMatchIntranetPort = 0;
        /// <summary>
        /// Buyu 选择服务器标识
        /// </summary>
        public static int g_iChooseTableNum = 0;

        /// <summary>
        /// 玩家性别
        /// </summary>
        public static int g_iGender = 0;

        /// <summary>
        /// 游戏事件埋点
        /// </summary>
        public static int g_iGameEventTrackValue = 0;

        /// <summary>
        /// 游戏事件埋点（玩家升到功能开启等级，并且UI打开的次数）
        /// </summary>
        public static int g_iGameEventTrack2Value = 0;
        #region iServerID
        public static int m_iServerID = 0;
        #endregion
        #endregion

        #region 大厅参数
        /// <summary>
        /// 用户服务器 大厅、登陆
        /// </summary>
        public static int m_iCentServerID = 0;
        public static bool m_bDisconnect = false;

        public static bool m_bRepeatLogin = false;

        public static bool m_bAutoLoginClick = false;

        /// <summary>
        /// 游客登陆按钮是否逻辑隐藏
        /// </summary>
        public static bool m_bHideGuestLogin = false;
        public static LoginType m_loginType = LoginType.NONE;

        public static SERVER_ROOM_TYPE m_serverRoomType = SERVER_ROOM_TYPE.ROOM_XINSHOU;

        /// <summary>
        /// 档位选择
        /// </summary>
        public static int[] m_allBet = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 15, 20, 25, 30, 35, 40, 45, 50, 60, 70, 80, 90, 100, 150, 200, 250, 300, 350, 400, 450, 500, 600, 700, 800, 900, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500, 7000, 7500, 8000, 8500, 9000, 9500, 10000 };

        public const int m_maxBetValueCanBuy = 1000;
        public const int m_maxBetValueOpen = 5000;

        /// <summary>
        /// 全局大厅数据
        /// </summary>
        public static int g_iMoney = 0;

        public static int g_iIntegral = 0;
        public static int g_iBankIntegral = 0;//bank积分

        /// <summary>
        /// 全局渔玩家扑克数据
        /// </summary>
        public static int g_iPokerMoney = 0;

        /// <summary>
        /// 全局钻石数
        /// </summary>
        public static int coupon = 0;

        /// <summary>
        /// 是否有首充折扣. 有的话, coupon:是打折券
        /// </summary>
        public static int isHaveCouponExchange = 0;  

        /// <summary>
        /// 记住装备的背景. 
        /// value==0:原始
        /// value==1:出现免费子弹
        /// value==2:出现减速
        /// value==3:威力
        /// value==4:只显示原始、1、4
        /// </summary>
        public static int rememberEquipFishSceneBgNum = 0;

        /// <summary>
        /// 炮台等级
        /// </summary>
        public static int g_iBuYuLevel = 0;

        /// <summary>
        /// 全局经验值
        /// </summary>
        public static int g_iBuYuExperience = 0;

        /// <summary>
        /// 登陆成功后BY_CenterServer会修改下面的变量，
        /// 登陆成功后自动登陆到大厅
        /// </summary>
        public static bool g_bLoginSuccess = false;

        public static int g_iCurMaxBetValue = 0;                 //获取的最大下注金额
        public static bool g_bNeedExchange = false;

        /// <summary>
        /// 是否领取救济金
        /// </summary>
        public static bool g_bReceiveRelief = false;

        /// <summary>
        /// 房间选择弹出的是否是当前最大的下注房间
        /// </summary>
        public static bool g_bFirstRoomMaxWin = false;

        public static int g_iRegisterDays = 0;

        public static int newTaskFinishMaxNum = 0;//今日完成任务最大限制次数

        /// <summary>
        /// 救济金次数
        /// </summary>
        public static int g_iCanReliefCount = 0;

        public static int ver_IosAudit = 0; //开启ios审核模式 的版本号

        /// <summary>
        /// 使用场景：充值，购买东西。即将购买（充值）枪炮等级
        /// </summary>
        public static int g_iInfullCount = 0;

        /// <summary>
        /// 累计充值
        /// </summary>
        public static int g_iTotalInfullNum = 0;

        /// <summary>
        /// 月卡剩余天数
        /// </summary>
        public static int g_iMonthCardRemainDays = 0;

        /// <summary>
        /// 首冲金额数
        /// </summary>
        public static int g_iFirstChargeMoney = 10;

        public static bool g_bBlueDiamond = false;
        public static bool g_bIsMagnificent = true;

        public static int clubMoney = 0;

        public static Faction club_Self;

        /// <summary>
        /// 玩家自己的俱乐部Id
        /// </summary>
        public static int clubId_Self;

        public static string applyClubIdArrStr;

        public static int todayContribution;

        public static long joinClubTime = 0;

        /// <summary>
        /// 当前活动所处状态
        /// 0-未开始
        /// 1-闲时
        /// 2-忙时
        /// </summary>
        public static int g_iActivityCurState = 0;

        /// <summary>
        /// 标志是否获取到活动数据
        /// </summary>
        public static bool g_bIsGetActivityCoin = false;
        #endregion

        #region 渔玩家
        /// <summary>
        /// 是否显示渔游戏进入界面
        /// </summary>
        public static bool g_bIsShowMatchStart = false;
        /// <summary>
        /// 是否需要领取捕鱼比赛奖励
        /// </summary>
        public static bool g_bIsNeedFastMatchAwardTip = false;
        /// <summary>
        /// 每局捕鱼比赛房间ID
        /// </summary>
        public static int g_iFastMatchRoomID = 0;
        /// <summary>
        /// 每局捕鱼比赛名次
        /// </summary>
        public static int g_iFastMatchRank = 0;
        /// <summary>
        /// 玩家血量
        /// </summary>
        public static int g_iBloodValue = 0;
        public static int g_iMaxBlood = 0;

        /// <summary>
        /// 玩家死亡标志
        /// </summary>
        public static bool g_bPlayerDead = false;

        /// <summary>
        /// 当前玩家所持的道具信息
        /// </summary>
        public static Dictionary<int, PropInfoDef> g_dicUserProp = new Dictionary<int, PropInfoDef>();

        /// <summary>
        /// 当前装备的海底炮装备
        /// </summary>
        public static List<UserWeapon> m_equipmentWeapons = new List<UserWeapon>();

        /// <summary>
        /// 所有的海底炮装备
        /// </summary>
        public static List<UserWeapon> m_packWeapons = new List<UserWeapon>();

        /// <summary>
        /// 玩家当天的任务信息
        /// </summary>
        public static List<GameDailyTaskInfo> m_listDailyTaskInfo = new List<GameDailyTaskInfo>();

        /// <summary>
        /// qq登录所需字段
        /// </summary>
        public static string g_openId = string.Empty;
        public static string g_openKey = string.Empty;
        public static string g_pid = string.Empty;
        public static string g_hwnd = string.Empty;

        /// <summary>
        /// 是否是邀请好友来的新手
        /// </summary>
        public static bool g_bIsNewer = false;

        public static bool isAddClub = false;
        public static List<int> friendIDList = new List<int>();

        public static int presentLimitVipLv = 1;

        #endregion

        #region 玩家游戏过程

        public static int g_guestId = 0;

        
        /// <summary>
        /// 是否是游客登陆（用于隐藏账号切换按钮之类）
        /// </summary>
        public static bool IsGuest()
        {
            // The guest check is a string comparison: g_pid must be exactly "3" (Type_Guest) as
            // parsed by ParseQQCmdLine, so a value such as " 3" or "03" is not treated as a guest.
            if (g_pid == "" + (int)PidType.Type_Guest)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 更新全局玩家数据
        /// </summary>
        /// <param name="pLBPlayerNode">用户数据</param>
        public static void LBSetGlobalDate(BY_LbPlayerNode pLBPlayerNode)
        {
            // A null node leaves every global unchanged, including the prop dictionary and the
            // task list.
            if (pLBPlayerNode == null)
            {
                return;
            }
            // The dictionary is emptied before the refill loop because Dictionary.Add throws on a
            // key that is already present; since the source is itself a dictionary, its keys are
            // unique after this clear.
            g_dicUserProp.Clear();
            g_iMoney = pLBPlayerNode.m_iMoney;
            coupon = pLBPlayerNode.coupon;
            g_iPokerMoney = (int)pLBPlayerNode.m_iPokerMoney;
            // Copying a node resets g_bLoginSuccess to false, so a caller that needs the flag set
            // must do so after this call.
            g_bLoginSuccess = false;
            g_iGender = pLBPlayerNode.m_iGender;
            g_iMonthCardRemainDays = pLBPlayerNode.m_iMonthCardRemainDays;
            // UseProp runs before the prop copy loop below, so g_dicUserProp receives the node's
            // props as they stand after that call.
            if (g_iBankIntegral > 0)
            {
                pLBPlayerNode.UseProp(1, g_iBankIntegral);
            }

            // Entries are added one by one, so the global dictionary is a separate container from
            // the node's, although each value is the same PropInfoDef the node holds.
            foreach (KeyValuePair<int, PropInfoDef> key_value in pLBPlayerNode.m_dicUserProp)
            {
                g_dicUserProp.Add(key_value.Key, key_value.Value);
            }

            // Daily tasks and the fast-match award state (room id and rank) are reset to defaults
            // each time a node is loaded, not taken from the node.
            m_listDailyTaskInfo.Clear();

            g_bIsNeedFastMatchAwardTip = false;
            g_iFastMatchRoomID = 0;
            g_iFastMatchRank = 0;
        }

        /// <summary>
        /// 获取全局玩家数据并置空玩家数组，退出房间、购买商品获取数据用
        /// </summary>
        /// <param name="pLBPlayerNode">用户数据</param>
        public static void LBGetGlobalDate(BY_LbPlayerNode pLBPlayerNode)
        {
            // A null node is ignored; otherwise the node is rebuilt from the globals, the reverse
            // of LBSetGlobalDate.
            if (pLBPlayerNode == null)
            {
                return;
            }
            // ClearUserProp runs before the Add loop below; Dictionary.Add would throw if a key
            // copied from g_dicUserProp were still in the node.
            pLBPlayerNode.ClearUserProp();

            pLBPlayerNode.m_iMoney = g_iMoney;
            pLBPlayerNode.m_iPokerMoney = (uint)g_iPokerMoney;
            pLBPlayerNode.m_iIntegral = g_iIntegral;
            pLBPlayerNode.coupon = coupon;
            pLBPlayerNode.m_iBuYuLevel = g_iBuYuLevel;
            pLBPlayerNode.m_iBuYuExperience = g_iBuYuExperience;
            pLBPlayerNode.m_iBlood = g_iBloodValue;
            // The node's gun bet takes the last known maximum bet, not a separately stored current
            // bet.
            pLBPlayerNode.m_iGunBetValue = g_iCurMaxBetValue;

            pLBPlayerNode.m_iRemainReceiveTimes = g_iCanReliefCount;
            
            // The node receives the same PropInfoDef values that the global dictionary holds.
            foreach (KeyValuePair<int, PropInfoDef> key_value in g_dicUserProp)
            {
                pLBPlayerNode.m_dicUserProp.Add(key_value.Key, key_value.Value);
            }

            // Equipment entries are cleared and then rebuilt from two lists: equipped weapons get
            // iIsEquiped 1 and pack weapons get 0, with iUWID narrowed to int for the UUID.
            pLBPlayerNode.ClearEquipmentInfo();
            for (int i = 0; i < m_equipmentWeapons.Count; i++)
            {
                EquipmentInfoDef tmpInfo = new EquipmentInfoDef();
                tmpInfo.iPropID = m_equipmentWeapons[i].sPropID;
                tmpInfo.iIsEquiped = 1;
                tmpInfo.iLevel = m_equipmentWeapons[i].cLevelNum;
                tmpInfo.iUUID = (int)m_equipmentWeapons[i].iUWID;
                tmpInfo.iEndTimeStamp = m_equipmentWeapons[i].iLastTime;
                pLBPlayerNode.AddEquipmentInfo(tmpInfo);
                // This is assigned on each loop pass, so with several equipped weapons the node's
                // current UUID ends up as the last one in m_equipmentWeapons; with none it keeps
                // its previous value.
                pLBPlayerNode.m_iCurrentEquipUUID = tmpInfo.iUUID;
            }
            for (int i = 0; i < m_packWeapons.Count; i++)
            {
                EquipmentInfoDef tmpInfo = new EquipmentInfoDef();
                tmpInfo.iPropID = m_packWeapons[i].sPropID;
                tmpInfo.iIsEquiped = 0;
                tmpInfo.iLevel = m_packWeapons[i].cLevelNum;
                tmpInfo.iUUID = (int)m_packWeapons[i].iUWID;
                tmpInfo.iEndTimeStamp = m_packWeapons[i].iLastTime;
                pLBPlayerNode.AddEquipmentInfo(tmpInfo);
            }
            //捕鱼爆炸救济金仍然有问题，此处特殊赋值
            if (pLBPlayerNode.m_iBlood > pLBPlayerNode.m_iMaxBlood)
            {
                // Blood is clamped to the node's own m_iMaxBlood after the copy, so a value of 150
                // with a maximum of 100 is stored as 100.
                pLBPlayerNode.m_iBlood = pLBPlayerNode.m_iMaxBlood;
            }
            // Writing the globals back into a node also clears the pending-relief flag.
            g_bReceiveRelief = false;

            pLBPlayerNode.m_iTotalInfullNum = g_iTotalInfullNum;
            pLBPlayerNode.m_iMonthCardRemainDays = g_iMonthCardRemainDays;
            Debug.Log(TAG + "LBGetGlobalDate() m_iTotalInfullNum:" + pLBPlayerNode.m_iTotalInfullNum);
        }
        #endregion

        #region 场景画质
        public const string KEY_MUSIC_ON_OFF = "BY_GameMusicOnOff";
        public const string KEY_QUALITY_HIGH_LOW = "BY_QualitySet";

        public static bool GetQualityIsMagnificent()
        {           
                // The key is "BY_QualitySet" followed by the user id (for example
                // "BY_QualitySet42"), so the setting is per user; a missing key means high
                // quality, and any stored value other than 1 means low quality.
                if (PlayerPrefs.HasKey(KEY_QUALITY_HIGH_LOW + m_iUserId))
                {
                    if (PlayerPrefs.GetInt(KEY_QUALITY_HIGH_LOW + m_iUserId, 1) == 1)
                    {
                        g_bIsMagnificent = true;
                    }
                    else
                    {
                        g_bIsMagnificent = false;
                    }
                }
                else
                {
                    g_bIsMagnificent = true;
                }
            
            return g_bIsMagnificent;
        }

        public static void SetQualityIsMagnificent(bool bIsMagnificent)
        {
            // Both branches update the cached flag and persist 1 or 0 under the same per-user key
            // that GetQualityIsMagnificent reads, and Save flushes it to disk at once.
            if (bIsMagnificent)
            {
                g_bIsMagnificent = true;
                PlayerPrefs.SetInt(KEY_QUALITY_HIGH_LOW + m_iUserId, 1);
                PlayerPrefs.Save();
            }
            else
            {
                g_bIsMagnificent = false;
                PlayerPrefs.SetInt(KEY_QUALITY_HIGH_LOW + m_iUserId, 0);
                PlayerPrefs.Save();
            }
        }
        #endregion

        /// <summary>
        /// 解析QQ平台参数
        /// ID=xxx,Key=xxx,PID=3,
        /// </summary>
        /// <param name="cmdline"></param>
        public static void ParseQQCmdLine(string cmdline)
        {
            int iIndex = 0;
            int iEndex = 0;
            // Null or empty input leaves all four platform fields at their previous values.
            if (cmdline == null || cmdline == string.Empty)
            {
                return;
            }
            // Each field is read from its tag up to the next comma, so for
            // "ID=abc,Key=def,PID=3,PROCPARA=1234" the results are "abc", "def", "3" and "1234"; a
            // tag with no comma after it is left unchanged.
            iIndex = cmdline.IndexOf("ID=");
            if (iIndex != -1)
            {
                iEndex = cmdline.IndexOf(",", iIndex);
                if (iIndex != -1 && iEndex != -1)
                {
                    // The index is moved past the three-character "ID=" tag only after the comma
                    // search, which started at the tag itself.
                    iIndex += 3;
                    g_openId = cmdline.Substring(iIndex, iEndex - iIndex);
                }
            }
            iIndex = cmdline.IndexOf("Key=");
            if (iIndex != -1)
            {
                iEndex = cmdline.IndexOf(",", iIndex);
                if (iIndex != -1 && iEndex != -1)
                {
                    iIndex += 4;
                    g_openKey = cmdline.Substring(iIndex, iEndex - iIndex);
                }
            }
            iIndex = cmdline.IndexOf("PID=");
            if (iIndex != -1)
            {
                iEndex = cmdline.IndexOf(",", iIndex);
                if (iIndex != -1 && iEndex != -1)
                {
                    iIndex += 4;
                    g_pid = cmdline.Substring(iIndex, iEndex - iIndex);
                }
            }
            iIndex = cmdline.IndexOf("PROCPARA=");
            if (iIndex != -1)
            {
                // PROCPARA needs no trailing comma: everything after the nine-character tag is
                // taken, so it must come last in the command line.
                iIndex += 9;
                g_hwnd = cmdline.Substring(iIndex);
            }
            Debug.Log(TAG + "g_openId:" + g_openId);
            // The key value is logged only as "***" when present, or as an empty string when
            // absent.
            Debug.Log(TAG + "g_openKey:" + (string.IsNullOrEmpty(g_openKey) ? string.Empty : "***"));
            Debug.Log(TAG + "g_pid:" + g_pid);
            Debug.Log(TAG + "g_hwnd:" + g_hwnd);
        }

        /// <summary>
        /// These numbers are the values g_pid carries as text; IsGuest compares against Type_Guest
        /// (3). LoginType below is a separate numbering, for example LINE is 4 here but 1 there.
        /// </summary>
        public enum PidType
        {
            //1.QQ只用于QQ大厅游戏登录
            //2.WEIXIN只用于微信大厅游戏登录
            //3.GUEST只用于大厅的游客体验
            Type_QQ = 1,
            Type_WX = 2,
            Type_Guest = 3,
            Type_LINE = 4,
            Type_Facebook = 7,
            Type_ObneNix = 8,
        }

        /// <summary>
        /// Type indexes of the daily-use totals (AddValue_TodayUse, IsOver_TodayUse): 0 fishing,
        /// 1 recharge.
        /// </summary>
        public class CommonSystem_Type
        {
            public const int Recharge = 1;
        }

        /// <summary>
        /// PropGeneralInfo.m_iExtraData of gold that is not won from a fish, like the lock-bet
        /// panel's -10001.
        /// </summary>
        public class ADD_GOLD_TYPE
        {
            public const int BANKRUPT_RELIEF = -10002;
        }

        /// <summary>
        /// Skill ids of the skill profiles (ActiveSkillAttribute/PassiveSkillAttribute).
        /// </summary>
        public enum SKILL_ID
        {
            SKILL_NULL = 0,
            SKILL_VIOLENT_S = 106,          //狂暴炮
            SKILL_VIOLENT_RB = 107,         //致命狂毒炮
            SKILL_AVATAR = 104,             //阿凡达
            SKILL_EYE = 105,                //复仇之眼
            SKILL_PASSIVE_THUNDER = 101,    //被动技能 雷霆
        }

        /// <summary>
        /// Gun status ids of GUN_STATUS_APPEAR_NOTICE (BY_GamePlayerNode.m_dicLogicGunStatus keys).
        /// </summary>
        public const int GUN_STATUS_ACCRATE_LOCK = 1;
        public const int GUN_STATUS_MAGNETIC_TRACK = 2;
        public const int GUN_STATUS_PLASMA = 3;
        public const int GUN_STATUS_BACKWASH = 4;
        public const int GUN_STATUS_PASSIVE_SKILL_TIMELESS = 5;
        public const int GUN_STATUS_PASSIVE_SKILL_MULT = 6;

        public enum LoginType
        {
            NONE = 0,
            LINE = 1,
            GUEST = 2,
            FACEBOOK = 3,
            OBNENIX = 4,
        }

        /// <summary>
        /// 关闭QQ大厅启动Launcher
        /// </summary>
        public static void CloseLaunchProcess()
        {
            // g_hwnd holds the PROCPARA text and is parsed as a process id; the process is asked
            // to close its main window first, and it is killed only when CloseMainWindow returns
            // false.
            if (g_hwnd != string.Empty)
            {
                Process process = Process.GetProcessById(int.Parse(g_hwnd));
                if (process != null)
                {
                    if (!process.CloseMainWindow())
                    {
                        process.Kill();
                    }
                }
            }
        }

    #region 救济金
        /// <summary>
        /// The key is this prefix plus the user id, for example "ReliefTimestamp42", so each user
        /// has their own relief record.
        /// </summary>
        private static string reliefTimestampKey = "ReliefTimestamp";

        /// <summary>
        /// 清除本地时间戳
        /// </summary>
        /// <param name="iUserId"></param>
        public static void ClearReliefTimestamp(int iUserId)
        {
            // The key is deleted only if it exists, and Save makes the deletion persist.
            if (PlayerPrefs.HasKey(reliefTimestampKey + iUserId))
            {
                PlayerPrefs.DeleteKey(reliefTimestampKey + iUserId);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// 保存本地时间戳
        /// </summary>
        /// <param name="iUserId"></param>
        public static void SetReliefTimestamp(int iUserId)
        {
            // Ticks are 100 ns, so dividing by 10000 and then by 1000 gives whole seconds since
            // 0001-01-01 UTC; for example 638000000000000000 ticks is stored as "63800000000".
            long nowTime = DateTime.UtcNow.Ticks / 10000 / 1000;
            PlayerPrefs.SetString(reliefTimestampKey + iUserId, nowTime.ToString());
            PlayerPrefs.Save();
        }

        /// <summary>
        /// 获取本地时间戳, 判断之前存储的时间和当前时间是否是隔日
        /// </summary>
        /// <param name="iUserId"></param>
        /// <returns></returns>
        public static long GetReliefTimestamp(int iUserId)
        {
            // A missing or empty record counts as no relief taken today and returns 0.
            if (!PlayerPrefs.HasKey(reliefTimestampKey + iUserId) || PlayerPrefs.GetString(reliefTimestampKey + iUserId)==string.Empty)
            {
                Debug.Log(TAG + "not exists refliefTimestampKey");
                return 0;
            }
            // Seconds are multiplied back to ticks, so the rebuilt DateTime loses any sub-second
            // part but keeps the stored UTC date.
            long tmpTime = long.Parse(PlayerPrefs.GetString(reliefTimestampKey + iUserId)) * 10000 * 1000;
            DateTime timestampTime = new DateTime(tmpTime);
            DateTime nowTime = DateTime.UtcNow;

            // The day is compared in UTC, so the record resets at UTC midnight, not local
            // midnight; a stale record is deleted and 0 is returned.
            if (timestampTime.Year != nowTime.Year || timestampTime.Month != nowTime.Month || timestampTime.Day != nowTime.Day)
            {
                Debug.Log(TAG + "beforeDate:" + timestampTime.Year + "." + timestampTime.Month + "." + timestampTime.Day);
                Debug.Log(TAG + "curDate:" + nowTime.Year + "." + nowTime.Month + "." + nowTime.Day);
                ClearReliefTimestamp(iUserId);
                return 0;
            }
            // On the same UTC day the stored seconds value is returned, which is always nonzero
            // for a real timestamp, so callers can treat 0 as none today.
            return long.Parse(PlayerPrefs.GetString(reliefTimestampKey + iUserId));
        }
        #endregion

        #region 首冲
        /// <summary>
        /// 检测是否显示首冲(只是判断是否注册天>=3)
        /// </summary>
        /// <returns></returns>
        public static bool IsShowFirstPay()
        {
            CPrint.printWarning("BY_GlobalData 注册第几天=" + g_iRegisterDays + "," + BY_OperationProfiles.m_iFirstChargeLimitDays);
            // Three checks are made in order, and any one hides the offer: fewer registered days
            // than the limit, isHaveCouponExchange equal to 1, or Conf_Money reporting an
            // exchange; only when all three pass is true returned.
            if (g_iRegisterDays < BY_OperationProfiles.m_iFirstChargeLimitDays)
            {
               return false;
            }
            CPrint.printWarning("BY_GlobalData isHaveCouponExchange=" + isHaveCouponExchange);
            if (isHaveCouponExchange == 1) {//没钱不显示
                return false;
            }
            bool havecpnexchg = Conf_Money.IsHaveCouponExchange();
            CPrint.printWarning("BY_GlobalData IsHaveExchange=" + havecpnexchg);
            if (havecpnexchg) {//没钱的玩家,不显示
                return false;
            }
            return true;
        }
        #endregion

        public static bool IsFastMatchRoom(int roomType)
        {
            // The four fast-match room types are 20 to 23; the plain match type 9 is not included
            // and is checked by IsMatchRoom.
            if (roomType == (int)SERVER_ROOM_TYPE.ROOM_FAST_MATCH_CHUJI ||
                roomType == (int)SERVER_ROOM_TYPE.ROOM_FAST_MATCH_GAOJI ||
                roomType == (int)SERVER_ROOM_TYPE.ROOM_FAST_MATCH_ZHONGJI ||
                roomType == (int)SERVER_ROOM_TYPE.ROOM_FAST_MATCH_JINGYING)
            {
                return true;
            }

            return false;
        }

        public static bool IsMatchRoom(int roomType)
        {
            // Only ROOM_MATCH (9) counts here; fast-match rooms return false.
            if (roomType == (int)SERVER_ROOM_TYPE.ROOM_MATCH)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Values are sent as ints and are not contiguous (1, 2 and 8 are absent), so callers cast
        /// with (int) as IsFastMatchRoom does rather than using an index.
        /// </summary>
        public enum SERVER_ROOM_TYPE
        {
            ROOM_NONEROOM = 0,          //**无房间类型
            ROOM_TIYAN = 3,             //**体验场
            ROOM_XINSHOU = 4,           //**新手场
            ROOM_CHUJI = 5,             //**初级场
            ROOM_ZHONGJI = 6,           //**中级场
            ROOM_GAOJI = 7,             //**高级场
            ROOM_MATCH = 9,             //**赛事场
            ROOM_ZHONGJI_CHOOSE = 10,   //**中级可选场

            ROOM_FAST_MATCH_CHUJI = 20,     //**速度赛初级
            ROOM_FAST_MATCH_ZHONGJI = 21,   //**速度赛中级
            ROOM_FAST_MATCH_GAOJI = 22,     //**速度赛高级
            ROOM_FAST_MATCH_JINGYING = 23,  //**速度赛精英
        }

        #region 服务器参数
        /// <summary>
        /// The offset is server time minus local DateTime.Now; if the server says 10:00:05 when the
        /// phone reads 10:00:00, it holds +5 s and later reads add those 5 s.
        /// </summary>
        public static TimeSpan m_tsLocalServer;

        /// <summary>
        /// 还原发给服务器的时间
        /// </summary>
        /// <param name="serverTime"></param>
        public static void SetServerTime(int serverTime)
        {
            // With local time forced, the offset keeps its current value, which is TimeSpan.Zero
            // when it was never set, so GetServerTime returns the local time.
            if (GameSet.isUseLocalTime)
            {
                return;
            }
            DateTime dt_Server = BY_LbCommMethod.GetNoralTime(serverTime);

            if (CPrint.isPrint)
            {
                CPrint.printString("BY_GlobalData 服务器给的时间=" + dt_Server.ToString("yyyy年MM月dd日HH:mm:ss")+" 毫秒数="+dt_Server.Ticks/TimeSpan.TicksPerMillisecond);
            }
            if (CPrint.isPrint)
            {
                CPrint.printString("BY_GlobalData 当前手机的时间=" + DateTime.Now.ToString("yyyy年MM月dd日HH:mm:ss") + " 毫秒数=" + GetServerTime());
            }
            //确认和服务器差值
            m_tsLocalServer = dt_Server - DateTime.Now;
            if (CPrint.isPrint)
            {
                CPrint.printString("BY_GlobalData 最终客户端生成的服务器系统时间=" + GetServerDateTime().ToString("yyyy年MM月dd日HH:mm:ss"));
            }
        }

        public static long GetServerTime()
        {
            // The result is milliseconds since 0001-01-01 on the local clock plus the offset, not
            // Unix milliseconds.
            DateTime serverTime = DateTime.Now + m_tsLocalServer;
            return serverTime.Ticks / TimeSpan.TicksPerMillisecond;
        }

        public static DateTime GetServerDateTime()
        {
            long iTimeTick = GetServerTime();
            // Converting back through milliseconds drops the sub-millisecond ticks, so the
            // DateTime returned is the offset-corrected local time truncated to whole
            // milliseconds.
            DateTime dtTime = new DateTime(iTimeTick * TimeSpan.TicksPerMillisecond);
            return dtTime;
        }

        #endregion

        /// <summary>
        /// 获取游戏状态
        /// </summary>
        /// <returns></returns>
        public static State_Game GetGameState()
        {
            // The scene is matched by its loaded name against unitySceneNameArr; any other scene,
            // the login scene included, is reported as State_Login.
            if (Application.loadedLevelName == unitySceneNameArr[(int)State_Game.State_Lobby])
            {
                return State_Game.State_Lobby;
            }
            else if (Application.loadedLevelName == unitySceneNameArr[(int)State_Game.State_Game])
            {
                return State_Game.State_Game;
            }
            else
            {
                return State_Game.State_Login;
            }
        }

        public static void Clear()
        {
            // Logout reset: proxy lists and the audit version are cleared, the authentication
            // flags are reset, and club and several UI states go back to defaults;
            // BY_AlertPanel.m_instance must exist at this point.
            ipArr_Proxp = null;
            portArr_Proxy = null;
            ver_IosAudit = 0;

            // This sets the repeat-login flag to true, not false, so after Clear the next login is
            // marked as a repeat.
            m_bRepeatLogin = true;
            g_bAuthenSuccess = false;

            BY_LBGlobalParam.m_bCallAuthenRes = false;

            isBackLobbyFromFishScene = false;

            GameExit.Clear();
            FriendManage.Clear();

            isAddClub = false;
            clubMoney = 0;
            club_Self = null;
            clubId_Self = 0;
            applyClubIdArrStr = string.Empty;

            BY_AlertPanel.m_instance.isInClubUI = false;
            UI_Lb_Top.Clear();
            BY_AlertPanel.isHaveAlertFreeMemoryNotEnough = false;

            BY_AwardPoolPanel.isExitFishGameFromNoMoney = false;

            UIManager.BackSelectUISceneHideUI();

            UI_ModeSelect.index_ModeSelected = UI_ModeSelect.ModeIndex.Index_No;

            // Panels are destroyed by these string ids through UIManager.
            UIManager.DestroyUI("113");
            UIManager.DestroyUI("120");
            UIManager.DestroyUI("119");
            UIManager.DestroyUI("145");
            UIManager.DestroyUI("-201");

            UIManager.DestroyUI("-202");
            UIManager.DestroyUI("144");
            UIManager.DestroyUI("196");
            UIManager.DestroyUI("138");
            UIManager.DestroyUI("5007");

            CustomizeActivityManage.CleanAllData();
            LoginGameOpenUI.Clear();

            UI_LoginNotice.Clear();
            UI_ExchangeShop.Clear();

            Task.ClearAll();

            UI_FactionChat.Clear();
            UI_ContinueGift.isHaveContinueGife = false;
            BY_QualityRegulator.isLowerEffect = false;
            UI_MGMessage.Clear();
            UI_MonthCard.openTime = 0;
            UI_RankingPanel.isShowOnce = false;
            Conf_Money.Clear_logout();
        }
        #region 几个月今天使用过的钱（早7-後6）

        /// <summary>
        /// 数组序号:
        /// 0：捕鱼 
        /// 1：充值
        /// </summary>
        static int[] valueArr_TodayUse;

        /// <summary>
        /// 几个月的存储的服务器时间（）
        /// 数组序号:
        /// 0：捕鱼 
        /// 1：充值
        /// </summary>
        static long[] saveTime_TodayUse;

        /// <summary>
        /// 使用次数的存档总量，类的总量
        /// </summary>
        const int typeCount_TodayUse = 2;
        /// <summary>
        /// The record key is "TodayUse_" plus the user id, for example "TodayUse_42".
        /// </summary>
        const string name_Record_TodayUse = "TodayUse";

        /// <summary>
        /// 一天内记录叠加
        /// －－同时记录该值的服务器时间
        /// －－角色切换，记录哪个角色
        /// </summary>
        /// <param name="type"></param>
        /// <param name="add"></param>
        public static void AddValue_TodayUse(int type, int add)
        {
            // Every daily-use helper returns at once unless the agent id is 10000099, so for all
            // other agents the arrays stay unallocated and are never read.
            if (BY_CenterServerManage.m_iAgentID != 10000099)
            {
                return;
            }
            // The arrays come from LoadPrefsData_TodayUse; type must be 0 or 1 (typeCount_TodayUse
            // is 2).
            long lastTime = saveTime_TodayUse[type];
            // The window runs from today's 00:00:00 to 23:59:59, and both bounds are excluded by
            // the strict comparisons below.
            long time7 = Tools.GetTime_TodaySomeTime(DateTime.Now, 0, 0, 0);
            long time23 = Tools.GetTime_TodaySomeTime(DateTime.Now, 23, 59, 59);

            // A last save inside today's window adds to the total; otherwise the total restarts at
            // add, so yesterday's 90000 followed by today's add of 500 gives 500.
            if (lastTime > time7 && lastTime < time23)
            {
                valueArr_TodayUse[type] += add;
            }
            else
            {
                valueArr_TodayUse[type] = add;
            }
            //保存服务器时间
            saveTime_TodayUse[type] = Tools.GetTime_Local();

            // Each call persists both arrays right away under the per-user key.
            SavePrefsData_TodayUse();
        }

        /// <summary>
        /// 全局
        /// 捕鱼总开关，超出使用上限，便回到大厅
        /// －－角色切换重置
        /// －－每天7点重置
        /// </summary>
        /// <param name="type"></param>
        public static bool IsOver_TodayUse(int type)
        {
            if (BY_CenterServerManage.m_iAgentID != 10000099)
            {
                return false;
            }
            // Fishing (type 0) stops at 100000 and recharge (type 1) at 700; reaching either shows
            // an alert, and for fishing inside the game scene it also stops auto-fire.
            if (type == 0 && valueArr_TodayUse[type] >= 100000)
            {
                BY_AlertPanel.m_instance.Display("Today you have more than 10W gold consumption, please come back tomorrow!", null, null, false, null,10);
                if (GetGameState() == State_Game.State_Game)
                {
                    BY_UIMediator.Instance.m_planeInfoPanel.StopAutoFire();
                }
                return true;
            }
            else if (type == 1 && valueArr_TodayUse[type] >= 700)
            {
                BY_AlertPanel.m_instance.Display("You have to recharge more than 700 today, please come back tomorrow!", null, null, false, null,10);
                return true;
            }
            else
            {
                return false;
            }
        }

        public static void LoadPrefsData_TodayUse()
        {
            if (BY_CenterServerManage.m_iAgentID != 10000099)
            {
                return;
            }
            // The arrays are allocated even when nothing is stored, so the add and check methods
            // can run on a fresh user with all zeros.
            valueArr_TodayUse = new int[typeCount_TodayUse];
            saveTime_TodayUse = new long[typeCount_TodayUse];
            string str_Data = PlayerPrefs.GetString(name_Record_TodayUse + "_" + m_iUserId, string.Empty);
            Debug.LogWarning("BY_GlobalData LoadPrefsData_TodayUse() str_Data=" + str_Data + ",userId=" + m_iUserId);
            if (string.IsNullOrEmpty(str_Data))
            {
                return;
            }
            // The stored text holds the values and then the times, for example
            // "500|0|63800000000|0"; the first half of the split fills valueArr_TodayUse and the
            // second half fills saveTime_TodayUse.
            string[] arr = str_Data.Split('|');
            for (int i = 0; i < arr.Length / 2; i++)
            {
                valueArr_TodayUse[i] = arr[i].str2int();
            }
            for (int i = arr.Length / 2; i < arr.Length; i++)
            {
                saveTime_TodayUse[i - arr.Length / 2] = arr[i].str2Long();
            }

            CPrint.printArray_int1(valueArr_TodayUse, "BY_GlobalData valueArr_TodayUse");
            CPrint.printArray_long1(saveTime_TodayUse, "BY_GlobalData saveTime_TodayUse");
        }

        static void SavePrefsData_TodayUse()
        {
            if (BY_CenterServerManage.m_iAgentID != 10000099)
            {
                return;
            }
            string str_Data = string.Empty;
            // Each value is written with a trailing "|" and the times are joined by "|", which
            // gives the layout LoadPrefsData_TodayUse splits in half; null arrays store an empty
            // string.
            if (valueArr_TodayUse != null)
            {
                for (int i = 0; i < valueArr_TodayUse.Length; i++)
                {
                    str_Data += valueArr_TodayUse[i] + "|";
                }
                for (int i = 0; i < saveTime_TodayUse.Length; i++)
                {
                    str_Data += saveTime_TodayUse[i];
                    if (i != saveTime_TodayUse.Length - 1)
                    {
                        str_Data += "|";
                    }
                }
            }
            PlayerPrefs.SetString(name_Record_TodayUse + "_" + m_iUserId, str_Data);
            PlayerPrefs.Save();
        }
        #endregion

        #region 开启ios审核模式,就会进入不能重签的模式
        /// <summary>
        /// 是否开启ios审核模式
        /// </summary>
        /// <returns></returns>
        public static bool IsIosAuditVer()
        {
            // Audit mode is on only when the server-sent ver_IosAudit equals the app's own version
            // code; Clear resets it to 0.
            if (ver_IosAudit == PlatformAPI.GetVer_Code())
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 屏蔽聊天内容
        private static string[] m_szMaskWord;

        /// <summary>
        /// 加载屏蔽字表
        /// </summary>
        public static void LoadMaskWord()
        {
            // The list is loaded once and kept; later calls return without reloading.
            if (m_szMaskWord == null)
            {
                // Entries are separated by CRLF only, and empty lines are dropped by
                // RemoveEmptyEntries.
                string[] sep = new string[] { "\r\n" };
                AssetUtil.SetAsset(0, null, null);
                TextAsset txtAssetMaskWord = AssetUtil.GetAsset(0, "Common/Profiles/maskword") as TextAsset;
                m_szMaskWord = txtAssetMaskWord.text.Split(sep, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>
        /// 屏蔽聊天内容中的非法字符
        /// </summary>
        /// <param name="szContent">聊天内容</param>
        public static string MaskWork(string szContent)
        {
            // LoadMaskWord must run first, because m_szMaskWord stays null until then.
            for (int i = 0; i < m_szMaskWord.Length; i++)
            {
                string szWrong = m_szMaskWord[i];
                if (szContent.Contains(szWrong))
                {
                    // Every occurrence is replaced by "**" whatever its length, in list order, so
                    // later words are matched against text that earlier words have already masked.
                    szContent = szContent.Replace(szWrong, "**");
                }
            }
            return szContent;
        }
        #endregion

        public enum RECHARGE_SOURCE
        {
            SOURCE_LOBBY_START = 1,         // 开始界面
            SOURCE_LOBBY_SHOP = 2,          // 大厅购物商城

            SOURCE_GAME_CLICK_MONEY = 20,   // 捕鱼充值（渔币点击充值）
            SOURCE_GAME_NORMAL_GUN = 21,    // 普通档位购买武器 - 跳转轮盘
            SOURCE_GAME_99_GUN = 22,        // 大炮档位购买武器 - 跳转购物商城

            SOURCE_GAME_CLICK_PROP = 100,   // 点击渔币，弹出购买钻石商城
            SOURCE_GAME_BUY_AUTO_PROP = 101,// 购买自动开炮
        }
    }

}
