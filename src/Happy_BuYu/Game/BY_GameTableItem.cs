using System;
using System.Collections.Generic;
using PokerCommon.Model.GlobalData;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Table data of the fish room: the current level (toll gate) and its samples, the last shot,
    /// dead-fish and attack records that the child-port commands fill before the mediators read
    /// them, and the fish status data.
    /// </summary>
    public class BY_GameTableItem : FactoryTableItem
    {
        private const string TAG = "BY_GameTableItem ";

        public enum ScreenStatus
        {
            NORMAL = 0,
            ALL_FISH_LEAVE = 1,
        }

        /// <summary>
        /// The last shot fired at the table (own or echoed by the server); the gun reads it when
        /// it draws the bullet.
        /// </summary>
        public class BaseShot
        {
            public int iShotID;
            public float fAngleValue;
            public int iShotLevel;
            public BY_GameGlobalParam.ShotClassType iShotType;
            public int iPenetrateNum;
            public int iBetValue;
            public int iShotBodyType;
            public int iPos;
            public int iVirtual;
            public int iSignFlag;
            public long iExtraData;
        }

        //快速赛轮次中
        public bool m_bIsInFastMatchTurn = false;

        //人数影响系数
        public int m_iDelayInfluenceTime = 0;
        public int m_iCurInfluenceCoefficient = 0;
        public int m_iNextInfluenceCoefficient = 0;

        //关卡信息
        public int m_iTollGateId = 0;
        public int m_iRandSwatchId = 0;
        public int m_iLineupId = 0;
        public int m_iServerFrameIndex = 0;
        public long m_iTollGateStartTime = 0;
        public ScreenStatus m_screenStatus = ScreenStatus.NORMAL;

        //进入时屏幕上已有的鱼
        public List<int> m_iEnterMainIDs = new List<int>();
        public List<int> m_iEnterSubIDs = new List<int>();
        public List<LogicSpeFishCreateInfo> m_lisEnterFishCreateInfo = new List<LogicSpeFishCreateInfo>();

        //最近一次特殊鱼生成
        public LogicSpeFishCreateInfo m_lastSpeFishCreate = new LogicSpeFishCreateInfo();
        public Dictionary<uint, LogicSpeLifeInfo> m_dicLogicSpeLife = new Dictionary<uint, LogicSpeLifeInfo>();
        public List<int> m_lisForbidRandSwitchFishType = new List<int>();
        public List<int> m_lisGlobalPlayerNumFishType = new List<int>();

        //最近一次射击与死亡鱼
        public BaseShot m_lastBaseShot = new BaseShot();
        public int m_iLastShotId = 0;
        public int m_iLastPos = -1;
        public int m_iLastBetValue = 0;
        public bool m_bLastMatchShot = false;
        public bool m_bIsLastFreeTax = false;
        public List<LogicFishDeadInfo> m_lisLastDeadFishInfo = new List<LogicFishDeadInfo>();
        public List<LogicFishDeadInfo> m_listNumbFishInfo = new List<LogicFishDeadInfo>();

        //鱼的攻击
        public LogicShotInfo m_lastFishShotInfo = new LogicShotInfo();

        public int m_lastChangeBetPos = 0;
        public int m_lastChangeGunPos = 0;
        /// <summary>
        /// Display position to server seat; -1 for an empty display slot.
        /// </summary>
        public int[] m_arrPlayerSIndex = new int[] { -1, -1, -1, -1 };

        public BY_GameFishData m_fishSpeStatusData = new BY_GameFishData();

        /// <summary>
        /// Gold won by each own shot (keyed by shot id) that the flying coins have not shown yet.
        /// </summary>
        private Dictionary<int, int> m_dicNetExplosionGold = new Dictionary<int, int>();

        public void AddNetExplosionGold(int iShotId, int iGold)
        {
            if (m_dicNetExplosionGold.ContainsKey(iShotId))
            {
                m_dicNetExplosionGold[iShotId] += iGold;
            }
            else
            {
                m_dicNetExplosionGold[iShotId] = iGold;
            }
        }

        public void ReduceNetExplosionGold(int iShotId, int iGold)
        {
            if (!m_dicNetExplosionGold.ContainsKey(iShotId))
            {
                return;
            }
            m_dicNetExplosionGold[iShotId] -= iGold;
            if (m_dicNetExplosionGold[iShotId] <= 0)
            {
                m_dicNetExplosionGold.Remove(iShotId);
            }
        }

        public BY_GamePlayerNode GetPlayerNodeByUserID(long iUserID)
        {
            for (int i = 0; i < m_ArrSPlayers.Length; i++)
            {
                if (m_ArrSPlayers[i] != null && m_ArrSPlayers[i].m_iUserID == iUserID)
                {
                    return m_ArrSPlayers[i] as BY_GamePlayerNode;
                }
            }
            return null;
        }
    }
}
