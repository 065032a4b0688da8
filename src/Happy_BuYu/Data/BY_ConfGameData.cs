/*
 * Serialized container holding every parsed config table, so the game reads one asset instead of
 * the config files at run time. Unity serializes each public field into the asset; the loaders
 * write into these fields in the editor and the parsers read the same fields back, so a field's
 * name and type are the contract between the two sides. Almost every field starts initialised, so
 * a table with no rows still yields an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Data
{
    /// <summary>
    /// The game config asset "Common/Profiles/GameConfig". The editor step
    /// (BY_ConfGameDataEditor.Build) fills it through every LoadConfig from the config files, and
    /// at run time BY_CenterServerManage.LoadConfig hands it to every ParseConf/ParseConfig.
    /// </summary>
    public class BY_ConfGameData : ScriptableObject
    {
        #region 通用库
        public List<ConfInfo_TextLib> confDataArr_TextLib = new List<ConfInfo_TextLib>();
        public List<ConfInfo_PicLib> confDataArr_PicLib = new List<ConfInfo_PicLib>();
        public List<ConfInfo_DownloadResMd5> confDataArr_DownloadResMd5 = new List<ConfInfo_DownloadResMd5>();
        public List<ConfInfo_MusicLib> confDataArr_MusicLib = new List<ConfInfo_MusicLib>();
        public List<ConfInfo_Money> confDataArr_Money = new List<ConfInfo_Money>();
        public List<UIInfo> m_UIConfData = new List<UIInfo>();
        #endregion

        #region 问卷 客服
        /// <summary>
        /// String fields start empty rather than null, so readers can test them with
        /// string.IsNullOrEmpty without a null check.
        /// </summary>
        public string confData_QuestionUrl = string.Empty;
        /// <summary>
        /// Stored as an int, 0 unless the config sets it.
        /// </summary>
        public int questionOpen = 0;
        public string questionStartTime = string.Empty;
        public string questionEndTime = string.Empty;
        public string confData_lineCustomerServiceURL = string.Empty;

        /// <summary>
        /// Holiday entries and workday bounds are plain strings; nothing in this class checks their
        /// format.
        /// </summary>
        public List<string> m_listHoliday = new List<string>();
        public string m_szWorkdayStart = string.Empty;
        public string m_szWorkdayEnd = string.Empty;
        #endregion

        #region 任务
        public List<DTask> m_listDayTaskAttri = new List<DTask>();
        public List<WTask> m_listWeekTaskAttri = new List<WTask>();
        public List<GTask> m_listGrowTaskAttri = new List<GTask>();
        public List<NTask> m_listNewTaskAttri = new List<NTask>();
        #endregion

        #region 房间 商店 道具 枪 技能
        public List<RoomAttribute> m_lisRoomConfData = new List<RoomAttribute>();
        public List<SysBuyAttribute> m_listSysBuyAttri = new List<SysBuyAttribute>();
        public List<SysExchangeAttribute> m_listSysExchangeAttri = new List<SysExchangeAttribute>();
        public List<PropDescription> m_lisPropConfData = new List<PropDescription>();
        public List<SpecialGunAttribute> m_listSpecialGunAttri = new List<SpecialGunAttribute>();
        public List<SpecialGroundAttribute> m_listSpecialGroundAttri = new List<SpecialGroundAttribute>();
        public List<ActiveSkillAttribute> m_listActiveSkillAttri = new List<ActiveSkillAttribute>();
        public List<PassiveSkillAttribute> m_listPassiveSkillAttri = new List<PassiveSkillAttribute>();
        /// <summary> VIP tiers by rising charge (no config file holds them): level 0 from no charge </summary>
        public List<VipAttribute> m_listVipAttri = new List<VipAttribute> { new VipAttribute { iVipLevel = 0, iChargeNum = 0 } };
        #endregion

        #region 鱼 等级 加载提示
        public List<FishAttribute> m_listFishAttri = new List<FishAttribute>();
        /// <summary> Experience needed to leave level i (index = level) </summary>
        public List<int> m_listLevelUpExperience = new List<int>();
        public List<string> m_listLoadTips = new List<string>();
        #endregion

        #region 运营
        public List<OperationPropAttribute> m_lisFirstPackageAttri = new List<OperationPropAttribute>();
        public List<OperationPropAttribute> m_lisMonthCardAttri = new List<OperationPropAttribute>();
        /// <summary> Seconds to wait for the n-th relief of the day (index n-1) </summary>
        public List<int> m_listReliefTime = new List<int>();
        public int m_iFirstChargeLimitDays = 0;
        public List<EDLoginData> m_listEDLoginDataAttri = new List<EDLoginData>();
        public List<EDLoginTData> m_listEDLoginTDataAttri = new List<EDLoginTData>();
        /// <summary> Activity window (BY_ActivityProfiles.IsActivityTime parses both); none open by default </summary>
        public string m_szActivityStartTime = "2000-01-01 00:00:00";
        public string m_szActivityEndTime = "2000-01-01 00:00:00";
        public string m_szActivityURL = string.Empty;
        public List<string> m_lisQQGroupDes = new List<string>();
        #endregion

        #region 版本 测试
        public int m_iGuestInfull = 0;
        public int m_iNewerGuide = 0;
        public int m_isTest = 0;
        public List<int> m_WhiteList = new List<int>();
        #endregion

        #region 比赛
        public List<MatchAttribute> m_listMatchAttri = new List<MatchAttribute>();
        /// <summary>
        /// Created up front, so these two objects exist even if no config fills them.
        /// </summary>
        public MatchConfAttribute m_matchConf = new MatchConfAttribute();
        public MatchPrivilege m_matchPrivilege = new MatchPrivilege();
        /// <summary> Room types (SERVER_ROOM_TYPE) in which the match is open </summary>
        public List<int> m_listMatchOpenRoom = new List<int>();

        public List<speedMatchAttri> m_lisSpeedMatch = new List<speedMatchAttri>();
        /// <summary>
        /// Declared without an initialiser, unlike the fields around it.
        /// </summary>
        public MatchRule m_speedMatchRule;
        public List<TimeIntervalAttri> m_lisSpeedMatchTime = new List<TimeIntervalAttri>();
        /// <summary>
        /// Both ranking values start at 0 unless the config sets them.
        /// </summary>
        public int ranking_Last = 0;
        public int ranking_Promotion = 0;
        /// <summary>
        /// The only match value with a nonzero default, kept unless the config overrides it.
        /// </summary>
        public int time_FastMatch = 300;
        #endregion

        #region 闯关(AO)
        public List<AdvanceOnSGameData> m_listAdvanceOnSGameAttri = new List<AdvanceOnSGameData>();
        public List<AdvanceOnCustoms> m_listAdvanceOnCustomsAttri = new List<AdvanceOnCustoms>();
        /// <summary>
        /// Each AO value keeps its zero or empty default until the config sets it.
        /// </summary>
        public int AO_gunInitAtk = 0;
        public int AO_gunHp = 0;
        public string AO_passCustomStar = string.Empty;
        public float AO_gunSendTime = 0f;
        public string AO_exchangerate = string.Empty;
        public float AO_violentAddGunAtkPer = 0f;
        public int AO_angerValueMax = 0;
        public int AO_energyLimitMax = 0;
        public int AO_energyRestoreTime = 0;
        public int AO_energyResstorePoint = 0;
        public string AO_pointXArrStr = string.Empty;
        public string AO_pointYArrStr = string.Empty;
        #endregion

        #region 闯关技能强化(AO), 金币矿工, 水族箱 (miner helper)
        public List<AO_StrengthenData> m_listAO_StrengthenData = new List<AO_StrengthenData>();
        public List<AO_Skill> m_listAO_Skill = new List<AO_Skill>();

        public float Miner_dragSpeed = 0f;
        public float Miner_graspSpeed = 0f;
        public float Miner_angleSpeed = 0f;
        public float Miner_angleValue = 0f;
        public string Miner_scoreLevelStr = string.Empty;
        public int Miner_extrPoint = 0;
        public int Miner_timeParam = 0;
        public int Miner_stepParam = 0;
        public int Miner_secondToScore = 0;
        public int Miner_stepToScore = 0;
        public float Miner_borderDistance = 0f;
        public float Miner_obstacleDistance = 0f;
        public int Miner_energyLimitMax = 0;
        public int Miner_buyEnergyLimitMax = 0;
        public int Miner_energyRecoverTime = 0;
        public string Miner_pointXArrStr = string.Empty;
        public string Miner_pointYArrStr = string.Empty;
        /// <summary>
        /// Miner types carry their full namespace because this file imports only
        /// Happy_BuYu.GlobalVO besides System and UnityEngine.
        /// </summary>
        public List<Happy_BuYu.Miner.MinerLevelData> m_listMinerLevelData = new List<Happy_BuYu.Miner.MinerLevelData>();
        public List<Happy_BuYu.Miner.MinerFishData> m_listMinerFishData = new List<Happy_BuYu.Miner.MinerFishData>();
        public List<Happy_BuYu.Miner.MinerFishLocus> m_listMinerFishLocus = new List<Happy_BuYu.Miner.MinerFishLocus>();
        public List<Happy_BuYu.Miner.MinerObstacleData> m_listMinerObstacleData = new List<Happy_BuYu.Miner.MinerObstacleData>();
        public List<Happy_BuYu.Miner.MinerPropData> m_listMinerPropData = new List<Happy_BuYu.Miner.MinerPropData>();
        public List<Happy_BuYu.Miner.MinerStoreData> m_listMinerStoreData = new List<Happy_BuYu.Miner.MinerStoreData>();
        public List<Happy_BuYu.Miner.MinerAddTimeData> m_listMinerAddTimeData = new List<Happy_BuYu.Miner.MinerAddTimeData>();

        public List<AQ_FishCof> m_listAQ_FishCof = new List<AQ_FishCof>();
        public List<AQ_ShopCof> m_listAQ_ShopCof = new List<AQ_ShopCof>();
        public List<AQ_Upgrade> m_listAQ_Upgrade = new List<AQ_Upgrade>();
        #endregion

        #region 抽奖 (play helper)
        public List<Happy_BuYu.GlobalVO.LotteryAwardAttribute> m_listLotteryAward = new List<Happy_BuYu.GlobalVO.LotteryAwardAttribute>();
        #endregion

        #region 俱乐部 (social helper)
        /// <summary>
        /// Lobby types are written with their full namespace for the same reason.
        /// </summary>
        public List<Happy_BuYu.Lobby.FactionData> m_listFactionData = new List<Happy_BuYu.Lobby.FactionData>();
        public List<Happy_BuYu.Lobby.FactionFlagData> m_listFactionFlagData = new List<Happy_BuYu.Lobby.FactionFlagData>();
        #endregion
    }
}
