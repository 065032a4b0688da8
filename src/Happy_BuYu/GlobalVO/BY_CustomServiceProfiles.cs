/*
 * Holds customer-service hours and holidays copied from the game configuration and decides whether
 * service is open now. The current local time must lie between the start and end, must not fall on
 * a Saturday or Sunday, and must not match a holiday entry.
 */
using System;
using System.Collections.Generic;

namespace Happy_BuYu.GlobalVO
{
    public class BY_CustomServiceProfiles
    {
        public static string m_szWorkdayStart;
        public static string m_szWorkdayEnd;
        public static List<string> m_listHoliday = new List<string>();//节假日
        // 解析可注射资源
        public static bool ParseConfig(Happy_BuYu.Data.BY_ConfGameData data)
        {
            // Shares the configuration's list object rather than copying it.
            m_listHoliday = data.m_listHoliday;

            m_szWorkdayStart = data.m_szWorkdayStart;
            m_szWorkdayEnd = data.m_szWorkdayEnd;

            return true;
        }

        public static bool IsWorkTime()
        {
            // Both bounds are parsed again on every call under the current culture, and both ends
            // count as open.
            DateTime dtStart = Convert.ToDateTime(m_szWorkdayStart);
            DateTime dtEnd = Convert.ToDateTime(m_szWorkdayEnd);

            //如果查今天大于或等于开始时间，并且今天小于截止时间，效果可达到要求 
            if (DateTime.Now < dtStart || DateTime.Now > dtEnd)
                return false;

            //判断周末
            if (DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
                return false;
            //判断节假日
            string time = string.Format("{0:yyyy/MM/dd}", DateTime.Now);
            UnityEngine.Debug.Log(time);

            // Each holiday entry must exactly match today's yyyy/MM/dd text, where the / in a .NET
            // format string becomes the current culture's date separator.
            for (int i = 0; i < m_listHoliday.Count; i++)
            {
                if (time.Equals(m_listHoliday[i]))
                    return false;
            }
            return true;
        }
    }



}
