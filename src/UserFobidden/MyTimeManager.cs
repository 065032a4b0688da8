using System;
using System.Collections.Generic;

namespace UserFobidden
{
    /// <summary>
    /// Running countdowns (e.g. the login lock after too many failures).
    /// </summary>
    public class MyTimeManager
    {
        /// <summary>
        /// One countdown to an end time.
        /// </summary>
        public class MyTime
        {
            public DateTime m_endTime;

            public bool IsTimeOut
            {
                get { return DateTime.Now >= m_endTime; }
            }

            /// <summary>
            /// Time left, worded as Sdk.Tools.getTimeStr3 with this type (1: "H时M分").
            /// </summary>
            public string GetTimeStr(int iType)
            {
                long lLeft = (long)(m_endTime - DateTime.Now).TotalMilliseconds;
                return Sdk.Tools.getTimeStr3(lLeft, iType);
            }
        }

        private static List<MyTime> m_lisTime = new List<MyTime>();

        public static void RemoveTime(MyTime myTime)
        {
            m_lisTime.Remove(myTime);
        }
    }
}
