using UnityEngine;

namespace Sdk
{
    /// <summary>
    /// One-shot timer on a GameObject: after the time has passed it calls onTimeOut with itself,
    /// then removes itself, or destroys its whole GameObject when made with isDestroyObj (for
    /// objects created only to carry a timer).
    /// </summary>
    public class USTimeListener : MonoBehaviour
    {
        public delegate void TimeOutDelegate(USTimeListener sender);

        public TimeOutDelegate onTimeOut;

        private float m_fTime;
        private float m_fPassTime;
        private bool m_bDestroyObj;
        private bool m_bDone;

        /// <summary>
        /// The listener on go (added when missing), restarted with this time and no callbacks.
        /// </summary>
        public static USTimeListener Get(GameObject go, float fTime, bool isDestroyObj)
        {
            USTimeListener listener = go.GetComponent<USTimeListener>();
            if (listener == null)
            {
                listener = go.AddComponent<USTimeListener>();
            }
            listener.m_fTime = fTime;
            listener.m_fPassTime = 0f;
            listener.m_bDestroyObj = isDestroyObj;
            listener.m_bDone = false;
            listener.onTimeOut = null;
            return listener;
        }

        private void Update()
        {
            if (m_bDone)
            {
                return;
            }
            m_fPassTime += Time.deltaTime;
            if (m_fPassTime < m_fTime)
            {
                return;
            }
            m_bDone = true;
            TimeOutDelegate callBack = onTimeOut;
            onTimeOut = null;
            if (callBack != null)
            {
                callBack(this);
            }
            // A callback that restarted this listener through Get keeps it.
            if (!m_bDone)
            {
                return;
            }
            if (m_bDestroyObj)
            {
                Destroy(gameObject);
            }
            else
            {
                Destroy(this);
            }
        }
    }
}
