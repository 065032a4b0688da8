/*
 * Debug logging gated by a static flag: DLog writes to Unity's log only while m_s_bEnableDLog is
 * true.
 */
using UnityEngine;

namespace PokerCommon.Util
{
    public class FacadeBasicLog
    {
        public static bool m_s_bEnableDLog = false;
        public static void DLog(string strContent)
        {
            if (m_s_bEnableDLog)
            {
                Debug.Log(strContent);
            }
        }
    }
}
