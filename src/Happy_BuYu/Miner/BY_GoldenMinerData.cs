/*
 * Holds the golden-miner game's configuration and the player's miner state in static fields.
 * LoadConfig reads minerCof.xml under Application.dataPath into a BY_ConfGameData. ParseConfig
 * through ParseConfig5 then copy that object's values into the fields here and take over its lists
 * by reference. The lookup methods search those lists linearly by number, layer or type.
 * ChangeEnergy adjusts the energy count, and when UI_MinerEnergy.self exists it refreshes the
 * energy label and restarts the recovery timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.Data;
using Sdk;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// Golden-miner profile: the config tables (ParseConfig to ParseConfig5, in that order) and
    /// the player's miner state that the net replies fill in.
    /// </summary>
    public class BY_GoldenMinerData
    {
        private const string TAG = "BY_GoldenMinerData ";

        /// <summary>
        /// UI 坐标与世界坐标的换算比例（1200宽的界面 ±600 对应世界 ±6）
        /// </summary>
        public const float CHANGE_SCALE = 0.01f;

        #region 玩家数据（网络）
        public static int m_MinerEnergy;//当前体力
        public static int m_MinerPassMaxLevelNum;//通过的最大关卡编号
        public static long m_MinerEnergyStartTime;//体力开始恢复的时间
        public static int m_MinerAccumulateStar;//累计星数
        public static List<BY_MinerNetSender.MsgGetMinerPropInfoResDef> m_listMinerPropInfo;//拥有的道具
        public static int[][] m_FriendRankDataArr;//关卡好友排行：用户id，分数
        #endregion

        #region 配置参数
        public static int m_MinerMaxEnergyLimit;//体力自然恢复上限
        public static int m_MinerMaxBuyEnergyLimit;//可购买体力的上限
        public static long m_MinerEnergyRecoverTime;//体力恢复一点的时间
        public static float dragSpeed;//钩子伸出速度
        public static float graspSpeed;//抓回速度
        public static float angleSpeed;//摆动速度
        public static float angleValue;//摆动角度系数
        public static int[] ScoreLevel;//评价高度：Good，Great
        public static int extrPoint;//目标鱼额外分数
        public static int timeParam;//剩余时间每段秒数
        public static int stepParam;//剩余步数每段步数
        public static int secondToScore;//每秒换算分数
        public static int stepToScore;//每步换算分数
        public static float borderDistance;//鱼出场离屏幕边的距离
        public static float obstacleDistance;//鱼与障碍物的距离
        public static int[] pointXArr;//地图一页关卡点x
        public static int[] pointYArr;//地图一页关卡点y
        #endregion

        /// <summary>
        /// These start as empty lists, so before any ParseConfig call the lookups return their
        /// not-found result instead of throwing; ParseConfig2 to ParseConfig5 replace them with the
        /// lists held by BY_ConfGameData.
        /// </summary>
        private static List<MinerLevelData> m_listLevelData = new List<MinerLevelData>();
        private static List<MinerFishData> m_listFishData = new List<MinerFishData>();
        private static List<MinerFishLocus> m_listFishLocus = new List<MinerFishLocus>();
        private static List<MinerObstacleData> m_listObstacleData = new List<MinerObstacleData>();
        private static List<MinerPropData> m_listPropData = new List<MinerPropData>();
        private static List<MinerStoreData> m_listStoreData = new List<MinerStoreData>();
        private static List<MinerAddTimeData> m_listAddTimeData = new List<MinerAddTimeData>();

        /// <summary>
        /// 参数
        /// </summary>
        public static bool ParseConfig(BY_ConfGameData data)
        {
            // Each setting is copied as is with no range check, so a missing [param] key arrives
            // here as LoadConfig's default of 0 or an empty string.
            dragSpeed = data.Miner_dragSpeed;
            graspSpeed = data.Miner_graspSpeed;
            angleSpeed = data.Miner_angleSpeed;
            angleValue = data.Miner_angleValue;
            // This passes false where the private IntArr helper passes true, and it keeps the
            // result without the empty-array fallback that IntArr adds.
            ScoreLevel = Tools.splitStrToIntArr(data.Miner_scoreLevelStr, ",", false);
            extrPoint = data.Miner_extrPoint;
            timeParam = data.Miner_timeParam;
            stepParam = data.Miner_stepParam;
            secondToScore = data.Miner_secondToScore;
            stepToScore = data.Miner_stepToScore;
            borderDistance = data.Miner_borderDistance;
            obstacleDistance = data.Miner_obstacleDistance;
            m_MinerMaxEnergyLimit = data.Miner_energyLimitMax;
            m_MinerMaxBuyEnergyLimit = data.Miner_buyEnergyLimitMax;
            m_MinerEnergyRecoverTime = data.Miner_energyRecoverTime;
            pointXArr = Tools.splitStrToIntArr(data.Miner_pointXArrStr, ",", false);
            pointYArr = Tools.splitStrToIntArr(data.Miner_pointYArrStr, ",", false);
            return true;
        }

        /// <summary>
        /// 关卡
        /// </summary>
        public static bool ParseConfig2(BY_ConfGameData data)
        {
            // The list is shared with data rather than copied, so later additions to
            // data.m_listMinerLevelData also show up in these lookups.
            m_listLevelData = data.m_listMinerLevelData;
            return true;
        }

        /// <summary>
        /// 鱼与轨迹
        /// </summary>
        public static bool ParseConfig3(BY_ConfGameData data)
        {
            m_listFishData = data.m_listMinerFishData;
            m_listFishLocus = data.m_listMinerFishLocus;
            return true;
        }

        /// <summary>
        /// 障碍物与道具
        /// </summary>
        public static bool ParseConfig4(BY_ConfGameData data)
        {
            m_listObstacleData = data.m_listMinerObstacleData;
            m_listPropData = data.m_listMinerPropData;
            return true;
        }

        /// <summary>
        /// 商店与加时
        /// </summary>
        public static bool ParseConfig5(BY_ConfGameData data)
        {
            m_listStoreData = data.m_listMinerStoreData;
            m_listAddTimeData = data.m_listMinerAddTimeData;
            return true;
        }

        /// <summary>
        /// minerCof.xml: [param] the game settings, then one TAB-separated row a record in
        /// [level], [fish], [locus], [obstacle], [prop], [store] and [addtime] (index_1 up). Lists
        /// inside a column are "a,b" and groups of lists "a,b|c,d"; positions are "x,y,z".
        /// </summary>
        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
        {
            // File.ReadAllText throws if minerCof.xml is missing, so LoadConfig fails before any
            // value is set; the whole text is handed to the reader in one call.
            m_pConfReader.LoadStr(System.IO.File.ReadAllText(Application.dataPath + "/Games_Resource/BY/Common/config/minerCof.xml"));
            // A missing [param] key falls back to 0, 0f or an empty string instead of failing.
            m_ConfGameData.Miner_dragSpeed = m_pConfReader.GetFloat("param", "dragSpeed", 0f);
            m_ConfGameData.Miner_graspSpeed = m_pConfReader.GetFloat("param", "graspSpeed", 0f);
            m_ConfGameData.Miner_angleSpeed = m_pConfReader.GetFloat("param", "angleSpeed", 0f);
            m_ConfGameData.Miner_angleValue = m_pConfReader.GetFloat("param", "angleValue", 0f);
            m_ConfGameData.Miner_scoreLevelStr = m_pConfReader.GetString("param", "scoreLevel", string.Empty);
            m_ConfGameData.Miner_extrPoint = m_pConfReader.GetInt("param", "extrPoint", 0);
            m_ConfGameData.Miner_timeParam = m_pConfReader.GetInt("param", "timeParam", 0);
            m_ConfGameData.Miner_stepParam = m_pConfReader.GetInt("param", "stepParam", 0);
            m_ConfGameData.Miner_secondToScore = m_pConfReader.GetInt("param", "secondToScore", 0);
            m_ConfGameData.Miner_stepToScore = m_pConfReader.GetInt("param", "stepToScore", 0);
            m_ConfGameData.Miner_borderDistance = m_pConfReader.GetFloat("param", "borderDistance", 0f);
            m_ConfGameData.Miner_obstacleDistance = m_pConfReader.GetFloat("param", "obstacleDistance", 0f);
            m_ConfGameData.Miner_energyLimitMax = m_pConfReader.GetInt("param", "energyLimitMax", 0);
            m_ConfGameData.Miner_buyEnergyLimitMax = m_pConfReader.GetInt("param", "buyEnergyLimitMax", 0);
            m_ConfGameData.Miner_energyRecoverTime = m_pConfReader.GetInt("param", "energyRecoverTime", 0);
            m_ConfGameData.Miner_pointXArrStr = m_pConfReader.GetString("param", "pointX", string.Empty);
            m_ConfGameData.Miner_pointYArrStr = m_pConfReader.GetString("param", "pointY", string.Empty);

            // ReadRows skips rows with fewer than 18 TAB columns, and columns after the 18th are
            // ignored; int.Parse throws on bad text, so one malformed number stops the whole load.
            List<string[]> rows = ReadRows(m_pConfReader, "level", 18);
            for (int i = 0; i < rows.Count; i++)
            {
                string[] r = rows[i];
                MinerLevelData level = new MinerLevelData();
                level.levelNum = int.Parse(r[0]);
                level.openCondition = int.Parse(r[1]);
                level.passLimitTypeArr = IntArr(r[2]);
                level.starRatingArr = IntArr(r[3]);
                level.consumeEnergy = int.Parse(r[4]);
                level.propTypeCountUpperLimit = int.Parse(r[5]);
                level.firstTimeObstacle = IntArr(r[6]);
                // IntArr2 splits groups on '|' and values on ','; for example, "1,2|3" becomes
                // {{1,2},{3}}.
                level.targetFishArr = IntArr2(r[7]);
                level.obstacleAreaArr = IntArr2(r[8]);
                level.obstacleAreaCountArr = IntArr(r[9]);
                level.levelFishArr = IntArr2(r[10]);
                level.fishTrackNumArr = IntArr2(r[11]);
                // Directions are read as int groups and then cast value by value to byte, keeping
                // the group shape: "0,1|1" becomes byte arrays {0,1} and {1}.
                int[][] direction = IntArr2(r[12]);
                level.fishDirectionArr = new byte[direction.Length][];
                for (int j = 0; j < direction.Length; j++)
                {
                    level.fishDirectionArr[j] = Array.ConvertAll(direction[j], d => (byte)d);
                }
                level.fishCardCountUpperLimit = int.Parse(r[13]);
                // byte.Parse throws on values outside 0 to 255, unlike the casts above.
                level.fillFish = byte.Parse(r[14]);
                level.upperValue = byte.Parse(r[15]);
                level.boxIcon = r[16];
                // The int is cast to LevelPlayWay without checking that it names a defined member;
                // the enum casts for props and store items behave the same way.
                level.playWay = (BY_MinerLevelBase.LevelPlayWay)int.Parse(r[17]);
                // Rows are appended to data's list, so calling LoadConfig twice on the same object
                // gives every row twice.
                m_ConfGameData.m_listMinerLevelData.Add(level);
            }

            // Fish rows need 8 columns; Float parses with the invariant culture, so a decimal
            // point in the file must be '.'.
            rows = ReadRows(m_pConfReader, "fish", 8);
            for (int i = 0; i < rows.Count; i++)
            {
                string[] r = rows[i];
                MinerFishData fish = new MinerFishData();
                fish.num = int.Parse(r[0]);
                fish.fishType = int.Parse(r[1]);
                fish.score = int.Parse(r[2]);
                fish.swimSpeed = Float(r[3]);
                fish.dragSpeedScale = Float(r[4]);
                fish.markBodyScale = Float(r[5]);
                fish.collisionSize = IntArr(r[6]);
                fish.bodyScale = Float(r[7]);
                m_ConfGameData.m_listMinerFishData.Add(fish);
            }

            // A locus row gives a track number, a layer byte and two positions; Vec3 sets z to 0
            // when only "x,y" is given.
            rows = ReadRows(m_pConfReader, "locus", 4);
            for (int i = 0; i < rows.Count; i++)
            {
                string[] r = rows[i];
                MinerFishLocus locus = new MinerFishLocus();
                locus.num = int.Parse(r[0]);
                locus.layer = byte.Parse(r[1]);
                locus.v3_startPos = Vec3(r[2]);
                locus.StartPos_2D = Vec3(r[3]);
                m_ConfGameData.m_listMinerFishLocus.Add(locus);
            }

            rows = ReadRows(m_pConfReader, "obstacle", 8);
            for (int i = 0; i < rows.Count; i++)
            {
                string[] r = rows[i];
                MinerObstacleData obstacle = new MinerObstacleData();
                obstacle.num = int.Parse(r[0]);
                obstacle.modelNum = int.Parse(r[1]);
                obstacle.score = int.Parse(r[2]);
                obstacle.collisionSize = IntArr(r[3]);
                obstacle.dragSpeedScale = Float(r[4]);
                obstacle.v3_startPos = Vec3(r[5]);
                obstacle.StartPos_2D = Vec3(r[6]);
                obstacle.bodyScale = Float(r[7]);
                m_ConfGameData.m_listMinerObstacleData.Add(obstacle);
            }

            // Prop rows need 10 columns; column 9 holds the effect parameters as '|'-separated
            // groups of comma-separated floats.
            rows = ReadRows(m_pConfReader, "prop", 10);
            for (int i = 0; i < rows.Count; i++)
            {
                string[] r = rows[i];
                MinerPropData prop = new MinerPropData();
                prop.num = int.Parse(r[0]);
                prop.name = r[1];
                prop.icon = r[2];
                prop.note = r[3];
                prop.multinationalName = r[4];
                prop.effectType = (BY_MinerPropGoods.PropEffectType)int.Parse(r[5]);
                prop.LimitCycle = int.Parse(r[6]);
                prop.goldHandPierce = byte.Parse(r[7]);
                prop.useType = (BY_MinerPropGoods.PropUseType)int.Parse(r[8]);
                // Each group becomes its own float array, and a group the splitter returns null
                // for becomes an empty array; for example, "1,2|0.5" gives {{1,2},{0.5}}.
                string[] groups = r[9].Split('|');
                prop.effectParam = new float[groups.Length][];
                for (int j = 0; j < groups.Length; j++)
                {
                    prop.effectParam[j] = Tools.splitStrToFloatArr(groups[j], ",", true) ?? new float[0];
                }
                m_ConfGameData.m_listMinerPropData.Add(prop);
            }

            // Store rows need 7 columns; price, includeItemsArr and showType are comma lists,
            // while icon and note are kept as raw text.
            rows = ReadRows(m_pConfReader, "store", 7);
            for (int i = 0; i < rows.Count; i++)
            {
                string[] r = rows[i];
                MinerStoreData store = new MinerStoreData();
                store.num = int.Parse(r[0]);
                store.type = (BY_MinerStoreItem.StoreType)int.Parse(r[1]);
                store.price = IntArr(r[2]);
                store.includeItemsArr = IntArr(r[3]);
                store.showType = IntArr(r[4]);
                store.icon = r[5];
                store.note = r[6];
                m_ConfGameData.m_listMinerStoreData.Add(store);
            }

            // Each row pairs a price list with a time-or-step list; GetAddTimeData indexes these
            // rows by purchase count, so their order matters.
            rows = ReadRows(m_pConfReader, "addtime", 2);
            for (int i = 0; i < rows.Count; i++)
            {
                MinerAddTimeData addTime = new MinerAddTimeData();
                addTime.BuyPrice = IntArr(rows[i][0]);
                addTime.AddTimeOrStep = IntArr(rows[i][1]);
                m_ConfGameData.m_listMinerAddTimeData.Add(addTime);
            }
        }

        /// <summary>
        /// The rows index_1, index_2 … of a section that have at least count columns.
        /// </summary>
        private static List<string[]> ReadRows(Utilities.ConfFileReader reader, string section, int count)
        {
            List<string[]> rows = new List<string[]>();
            // Reads index_1 through index_500 without stopping at a gap, so numbering may have
            // holes; rows past index_500 are never read.
            for (int i = 1; i <= 500; i++)
            {
                string line = reader.GetString(section, "index_" + i, string.Empty);
                // Split keeps empty columns, so trailing TABs still count toward count.
                string[] r = line.Split('\t');
                if (r.Length >= count)
                {
                    rows.Add(r);
                }
            }
            return rows;
        }

        private static int[] IntArr(string str)
        {
            // Falls back to an empty array when the splitter returns null, so callers can read
            // Length without a null check.
            return Tools.splitStrToIntArr(str, ",", true) ?? new int[0];
        }

        private static int[][] IntArr2(string str)
        {
            // Same fallback for the two-level split: an empty jagged array replaces null.
            return Tools.splitStrToIntArr2(str, "|", ",", true) ?? new int[0][];
        }

        private static float Float(string str)
        {
            // The invariant culture makes "0.5" parse as one half on any device locale; text that
            // is not a number throws.
            return float.Parse(str, System.Globalization.CultureInfo.InvariantCulture);
        }

        private static Vector3 Vec3(string str)
        {
            // x and y must be present or the indexing throws, and z defaults to 0; for example,
            // "1.5,2" gives (1.5, 2, 0).
            float[] arr = Tools.splitStrToFloatArr(str, ",", true);
            return new Vector3(arr[0], arr[1], arr.Length > 2 ? arr[2] : 0f);
        }

        public static List<MinerLevelData> GetAllLevelData()
        {
            // Returns the stored list itself, so any change the caller makes changes the table.
            return m_listLevelData;
        }

        /// <summary>
        /// Returns -1 when no level has this number.
        /// </summary>
        public static int GetLevelIndexByNum(int num)
        {
            // Returns the first match, so if two rows share a level number the later one is never
            // found.
            for (int i = 0; i < m_listLevelData.Count; i++)
            {
                if (m_listLevelData[i].levelNum == num)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns 0 when the index is outside the table.
        /// </summary>
        public static int GetLevelNumByIndex(int index)
        {
            // Example: with 10 levels, index 9 gives the last level's number and index 10 gives 0.
            if (index >= 0 && index < m_listLevelData.Count)
            {
                return m_listLevelData[index].levelNum;
            }
            return 0;
        }

        public static MinerFishData GetFishBaseDataByNum(int num)
        {
            // Logs an error and returns null when no fish has this number, so callers must check
            // for null.
            for (int i = 0; i < m_listFishData.Count; i++)
            {
                if (m_listFishData[i].num == num)
                {
                    return m_listFishData[i];
                }
            }
            CPrint.printError(TAG + "没有编号为：" + num + " 的鱼数据");
            return null;
        }

        /// <summary>
        /// Returns null when the track has no configured start, so the fish picks its own.
        /// </summary>
        public static MinerFishLocus GetFishLocusByNum(int num)
        {
            // Unlike the fish and obstacle lookups, a missing track is not logged.
            for (int i = 0; i < m_listFishLocus.Count; i++)
            {
                if (m_listFishLocus[i].num == num)
                {
                    return m_listFishLocus[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 获取小阵型轨迹的起始点坐标（2D），没有该层时返回零点
        /// </summary>
        public static Vector3 GetLocusPosition(byte layer)
        {
            // Matches on layer rather than number and returns the first locus with that layer.
            for (int i = 0; i < m_listFishLocus.Count; i++)
            {
                if (m_listFishLocus[i].layer == layer)
                {
                    return m_listFishLocus[i].StartPos_2D;
                }
            }
            return Vector3.zero;
        }

        public static MinerObstacleData GetObstacleDataByNum(int num)
        {
            for (int i = 0; i < m_listObstacleData.Count; i++)
            {
                if (m_listObstacleData[i].num == num)
                {
                    return m_listObstacleData[i];
                }
            }
            CPrint.printError(TAG + "没有编号为：" + num + " 的障碍物数据");
            return null;
        }

        public static MinerPropData GetPropDataByNum(int num)
        {
            // A missing prop returns null without logging.
            for (int i = 0; i < m_listPropData.Count; i++)
            {
                if (m_listPropData[i].num == num)
                {
                    return m_listPropData[i];
                }
            }
            return null;
        }

        public static List<MinerStoreData> GetStoreDataByType(BY_MinerStoreItem.StoreType type)
        {
            // Builds a new list on each call, in table order; an unknown type gives an empty list,
            // never null.
            List<MinerStoreData> list = new List<MinerStoreData>();
            for (int i = 0; i < m_listStoreData.Count; i++)
            {
                if (m_listStoreData[i].type == type)
                {
                    list.Add(m_listStoreData[i]);
                }
            }
            return list;
        }

        /// <summary>
        /// The n-th extension (from 1) of a level uses row n; later ones keep the last row.
        /// </summary>
        public static MinerAddTimeData GetAddTimeData(int buyAmount)
        {
            if (m_listAddTimeData.Count <= 0)
            {
                return null;
            }
            // Example with 3 rows: buyAmount 1 gives row 0, 3 gives row 2, 7 gives row 2, and 0 or
            // less gives row 0.
            int index = Mathf.Clamp(buyAmount - 1, 0, m_listAddTimeData.Count - 1);
            return m_listAddTimeData[index];
        }

        /// <summary>
        /// 改变体力值；isLimit 时增加不超过自然恢复上限
        /// </summary>
        public static void ChangeEnergy(int value, bool isLimit)
        {
            // oldEnergy is kept so the timer check below can tell whether energy was at or above
            // the cap before the change.
            int oldEnergy = m_MinerEnergy;
            m_MinerEnergy += value;
            // Only increases are capped, and only when isLimit is set; with a cap of 30 and energy
            // 28, adding 5 gives 30 with isLimit and 33 without.
            if (value > 0)
            {
                if (isLimit && m_MinerEnergy > m_MinerMaxEnergyLimit)
                {
                    m_MinerEnergy = m_MinerMaxEnergyLimit;
                }
            }
            else if (value < 0 && m_MinerEnergy < 0)
            {
                // Decreases stop at 0, so energy 2 minus 5 gives 0 rather than -3.
                m_MinerEnergy = 0;
            }

            // The stored value changes either way; the label and timer are touched only while the
            // energy panel exists.
            if (UI_MinerEnergy.self != null)
            {
                UI_MinerEnergy.self.SetTiLiUILabel();
                //从满到不满需要重新计时
                if (oldEnergy >= m_MinerMaxEnergyLimit && m_MinerEnergy < m_MinerMaxEnergyLimit)
                {
                    UI_MinerEnergy.self.StartTiLiTime();
                }
            }
        }
    }
}
