using System;
using System.Collections.Generic;
using UnityEngine;

namespace UserFobidden
{
    /// <summary>
    /// Running countdowns (e.g. the login lock after too many failures). Each one calls back once
    /// when it runs out, from a kept object's Update.
    /// </summary>
    public class MyTimeManager
    {
        public delegate void MyTimeCallBack(MyTime myTime, System.Object objEx);

        /// <summary>
        /// One countdown to an end time.
        /// </summary>
        public class MyTime
        {
            public DateTime m_endTime;
            public MyTimeCallBack m_callBack;
            public System.Object m_objEx;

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
        private static GameObject m_goRunner;

        /// <summary>
        /// Starts a countdown of the given seconds; callBack runs once when it is over.
        /// </summary>
        public static MyTime AddTime(float fSeconds, MyTimeCallBack callBack, System.Object objEx)
        {
            MyTime myTime = new MyTime();
            myTime.m_endTime = DateTime.Now.AddSeconds(fSeconds);
            myTime.m_callBack = callBack;
            myTime.m_objEx = objEx;
            m_lisTime.Add(myTime);
            if (m_goRunner == null)
            {
                m_goRunner = new GameObject("MyTimeManager");
                m_goRunner.AddComponent<Runner>();
                UnityEngine.Object.DontDestroyOnLoad(m_goRunner);
            }
            return myTime;
        }

        public static void RemoveTime(MyTime myTime)
        {
            m_lisTime.Remove(myTime);
        }

        private class Runner : MonoBehaviour
        {
            void Update()
            {
                for (int i = m_lisTime.Count - 1; i >= 0; i--)
                {
                    MyTime myTime = m_lisTime[i];
                    if (myTime.IsTimeOut)
                    {
                        m_lisTime.Remove(myTime);
                        if (myTime.m_callBack != null)
                        {
                            myTime.m_callBack(myTime, myTime.m_objEx);
                        }
                    }
                }
            }
        }
    }
}
