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
            dragSpeed = data.Miner_dragSpeed;
            graspSpeed = data.Miner_graspSpeed;
            angleSpeed = data.Miner_angleSpeed;
            angleValue = data.Miner_angleValue;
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

        public static List<MinerLevelData> GetAllLevelData()
        {
            return m_listLevelData;
        }

        /// <summary>
        /// Returns -1 when no level has this number.
        /// </summary>
        public static int GetLevelIndexByNum(int num)
        {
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
            if (index >= 0 && index < m_listLevelData.Count)
            {
                return m_listLevelData[index].levelNum;
            }
            return 0;
        }

        public static MinerFishData GetFishBaseDataByNum(int num)
        {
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
            int index = Mathf.Clamp(buyAmount - 1, 0, m_listAddTimeData.Count - 1);
            return m_listAddTimeData[index];
        }

        /// <summary>
        /// 改变体力值；isLimit 时增加不超过自然恢复上限
        /// </summary>
        public static void ChangeEnergy(int value, bool isLimit)
        {
            int oldEnergy = m_MinerEnergy;
            m_MinerEnergy += value;
            if (value > 0)
            {
                if (isLimit && m_MinerEnergy > m_MinerMaxEnergyLimit)
                {
                    m_MinerEnergy = m_MinerMaxEnergyLimit;
                }
            }
            else if (value < 0 && m_MinerEnergy < 0)
            {
                m_MinerEnergy = 0;
            }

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
