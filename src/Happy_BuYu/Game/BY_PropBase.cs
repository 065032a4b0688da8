using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// A drop (coins or an item) that appears where a fish died and flies to the owner's seat.
    /// The prop container creates it from a PropGeneralInfo, calls Update every frame and lets
    /// it go once Destroy has run.
    /// </summary>
    public class BY_PropBase
    {
        private const string TAG = "BY_PropBase ";

        public BY_GameGlobalParam.PropFlayClassType m_propFlayType;
        /// <summary>
        /// Pooled object of the drop (items); coins keep their own objects.
        /// </summary>
        public GameObject m_dropPropObj;
        /// <summary>
        /// Asset path m_dropPropObj was taken with, so it goes back to the same pool.
        /// </summary>
        protected string m_key = string.Empty;
        public GameObject m_parent;
        public Vector3 m_vAppearPos;
        public Vector3 m_vAimPos;

        public int m_iPropId;
        public int m_iPropNum;
        public int m_iPos;
        public int m_iClickId;
        public int m_iShotId;
        public bool m_bSelf;
        public int m_iDropPropStatus = PROP_STATUS.PROP_NORMAL;

        private bool m_bDestroy = false;

        public BY_PropBase()
        {
        }

        /// <summary>
        /// vAimPos is the owner's seat and parent the drop panel, both in its UI space.
        /// </summary>
        public virtual void SetDropPropInfo(PropGeneralInfo generalInfo, Vector3 vAimPos, GameObject parent)
        {
            m_iPropId = generalInfo.iPropId;
            m_iPropNum = generalInfo.iPropNum;
            m_iPos = generalInfo.iPos;
            m_iClickId = generalInfo.iClickId;
            m_iShotId = generalInfo.iShotId;
            m_vAppearPos = generalInfo.position;
            m_vAimPos = vAimPos;
            m_parent = parent;
            m_bSelf = (GDUtil.myPlay != null && generalInfo.iPos == GDUtil.myPlay.m_iTableNumExtra);
            m_iDropPropStatus = PROP_STATUS.PROP_NORMAL;
            m_dropPropObj = null;
            m_key = string.Empty;
            m_bDestroy = false;
        }

        public virtual void Update()
        {
        }

        /// <summary>
        /// The drop has reached its target or is cleared: its object goes back to the pool.
        /// </summary>
        public virtual void Destroy()
        {
            if (m_dropPropObj != null && BY_GameContain.Instance() != null)
            {
                BY_GameContain.Instance().ReturnGameObject(m_key, m_dropPropObj, true);
            }
            m_dropPropObj = null;
            m_bDestroy = true;
        }

        public bool IsDestroy()
        {
            return m_bDestroy;
        }

        /// <summary>
        /// The drop object go was picked (clicked, or collected for the player).
        /// </summary>
        public virtual void PickUp(GameObject go)
        {
        }

        /// <summary>
        /// Lets a drop that waits to be picked wait longer, by delay steps.
        /// </summary>
        public virtual void AddWaitClickTime(int delay)
        {
        }

        protected static Object Instantiate(Object original)
        {
            return Object.Instantiate(original);
        }
    }
}
