namespace PokerCommon.Model.GlobalData
{
    /// <summary>
    /// 桌子数据: table limits from the login response and the players by seat, both in server
    /// seat order (S) and in client view order (C, see DealPlayerDataUtil).
    /// </summary>
    public class FactoryTableItem
    {
        public int m_iMinPoint;
        public int m_iMaxPoint;
        public int m_iBasePoint;
        public int m_iMinTime;
        public int m_iMaxTime;
        public int m_iServerID;
        public int m_iCenterServerID;
        public int m_iGameType;
        public int m_iServerTime;
        public int m_iPropMaxNum;
        public int m_iIfChoiceMultiple;

        //桌上玩家数
        public int m_iPlayerNum;

        //客户端座位号的玩家
        public FactoryPlayerNode[] m_ArrCPlayers;
        //服务器座位号的玩家
        public FactoryPlayerNode[] m_ArrSPlayers;

        public FactoryTableItem()
        {
            m_ArrCPlayers = new FactoryPlayerNode[GetMaxPlayerNum()];
            m_ArrSPlayers = new FactoryPlayerNode[GetMaxPlayerNum()];
        }

        /// <summary>
        /// 一桌的最大人数
        /// </summary>
        public virtual int GetMaxPlayerNum()
        {
            return 4;
        }
    }
}
