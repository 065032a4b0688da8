/*
 * Holds the activity window and page address copied from the parsed game configuration. It tells
 * whether the current local time falls inside that window, and it builds the page address for a
 * user, with the host rewritten by BY_CenterServerManage.GetReplaceURL.
 */
using System;

namespace Happy_BuYu.GlobalVO
{
    public class BY_ActivityProfiles
    {
        public static string m_szActivityStartTime;
        public static string m_szActivityEndTime;
        public static string m_szActivityURL;
        // 解析可注射资源
        public static bool ParseConfig(Happy_BuYu.Data.BY_ConfGameData data)
        {
            m_szActivityStartTime = data.m_szActivityStartTime;
            m_szActivityEndTime = data.m_szActivityEndTime;
            m_szActivityURL = data.m_szActivityURL;
            return true;
        }

        public static bool IsActivityTime()
        {
            // Both bounds are parsed with Convert.ToDateTime under the current culture on every
            // call, and both ends count as inside the window.
            DateTime dtStart = Convert.ToDateTime(m_szActivityStartTime);
            DateTime dtEnd = Convert.ToDateTime(m_szActivityEndTime);

            //如果查今天大于或等于开始时间，并且今天小于截止时间，效果可达到要求 
            if (DateTime.Now < dtStart || DateTime.Now > dtEnd)
                return false;
            else
                return true;
        }

        public static string GetActivityURL(int iUserID,string szUserToken,int iActiId)
        {
            return BY_CenterServerManage.GetReplaceURL(m_szActivityURL + "?userId=" + iUserID + "&userToken=" + szUserToken + "&actiId=" + iActiId);
        }
    }



}
