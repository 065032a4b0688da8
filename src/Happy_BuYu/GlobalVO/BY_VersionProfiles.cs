/*
 * Two config switches that ParseConfig copies from BY_ConfGameData. Both checks treat any positive
 * value as on, and zero or negative values as off.
 */
using System.Xml.Serialization;
using Sdk;
using Happy_BuYu.Data;
using Happy_BuYu;

namespace Happy_BuYu.GlobalVO
{
    public class BY_VersionProfiles
    {
        /// <summary>
        /// 渠道合集开关
        /// </summary>
        /// <value>0关闭，1允许</value>
        public static int m_iGuestInfull = 0;
        /// <summary>
        /// 新手引导开关
        /// </summary>
        /// <value>0关闭，1允许</value>
        public static int m_iNewerGuide = 0;

        public static bool ParseConfig(BY_ConfGameData data)
        {
            m_iGuestInfull = data.m_iGuestInfull;
            m_iNewerGuide = data.m_iNewerGuide;
            return true;
        }

        //是否允许使用渠道合集
        public static bool IsGuestInfull()
        {
            return m_iGuestInfull > 0;
        }

        //开启新手引导
        public static bool IsNewerGuide()
        {
            return m_iNewerGuide > 0;
        }

        
    }
}
