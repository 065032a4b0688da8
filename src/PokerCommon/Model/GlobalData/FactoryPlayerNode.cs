using System.Collections.Generic;
using PokerCommon.Model.Msg;

namespace PokerCommon.Model.GlobalData
{
    /// <summary>
    /// 玩家数据 (base of the lobby and game player nodes), filled from the login response and the
    /// player info notices, plus the player's props by id.
    /// </summary>
    public class FactoryPlayerNode
    {
        public int m_iUserID;
        public string m_strNickName = string.Empty;
        /// <summary> 网站上的昵称 </summary>
        public string m_strNickName2 = string.Empty;
        public string headIconUrl = string.Empty;
        public int m_iVipType;
        public int m_iIconNum;
        public int m_iAreaID;
        public string m_strAreaName = string.Empty;
        public int m_iLoginType;

        //座位
        public int m_iRoomNum;
        public int m_iTableNum;
        public int m_iTableNumExtra;
        public int m_iSeeTableNumExtra;
        public int m_iIfReady;
        public int m_iIfAbandon;

        //财产
        public int m_iAmount;
        public int m_iMoney;
        public int m_iIntegral;
        public int m_iBankIntegral;
        public uint m_iPokerMoney;
        public int coupon;

        public int m_iWinNum;
        public int m_iLostNum;
        public int m_iExpTime;
        public int m_iBuffA0;
        public int m_iBuffA1;
        public int m_iBuffA2;
        public int m_iBuffB0;
        public int m_iBuffB1;
        public int m_iBuffB2;

        /// <summary> 禁言截止时间（Tools.JavaTimeToUnityTime 的毫秒） </summary>
        public long banMsgTime;
        /// <summary> 网络延迟（毫秒） </summary>
        public int m_iNetSpeed;

        /// <summary> 道具，按道具id </summary>
        public Dictionary<int, PropInfoDef> m_dicUserProp = new Dictionary<int, PropInfoDef>();

        /// <summary>
        /// Adds to the count of a prop already held, or enters a new prop with this count.
        /// The last argument is not kept.
        /// </summary>
        public void AddProp(int iPropID, int iPropNum, int iPropUsed = 0, int iExtra = 0)
        {
            PropInfoDef info;
            if (m_dicUserProp.TryGetValue(iPropID, out info))
            {
                info.iPropNum += iPropNum;
                return;
            }
            info = new PropInfoDef();
            info.iPropID = iPropID;
            info.iPropNum = iPropNum;
            info.iPropUsed = iPropUsed;
            m_dicUserProp[iPropID] = info;
        }

        /// <summary>
        /// Takes iNum off a held prop, not below 0; the entry stays with a count of 0.
        /// </summary>
        public void UseProp(int iPropID, int iNum)
        {
            PropInfoDef info;
            if (!m_dicUserProp.TryGetValue(iPropID, out info))
            {
                return;
            }
            info.iPropNum -= iNum;
            if (info.iPropNum < 0)
            {
                info.iPropNum = 0;
            }
        }

        public int GetPropNum(int iPropID)
        {
            PropInfoDef info;
            if (m_dicUserProp.TryGetValue(iPropID, out info))
            {
                return info.iPropNum;
            }
            return 0;
        }

        public PropInfoDef GetPropIDInfo(int iPropID)
        {
            PropInfoDef info;
            m_dicUserProp.TryGetValue(iPropID, out info);
            return info;
        }
    }
}
