using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// A support thrown onto the board by a player's prop (nuclear bomb, mine, guard). The
    /// support container creates it, offers it the fish to hit every logic frame, and lets it go
    /// once its status is DESTROY.
    /// </summary>
    public class BY_SupportBase
    {
        private const string TAG = "BY_SupportBase ";

        public int m_iPos;
        public int m_iPropId;
        /// <summary>
        /// Where the support lands, in the fish plane.
        /// </summary>
        public Vector3 m_aimPos;
        public GameObject m_body;
        public SUPPORT_STATUS m_status;

        public virtual void SetSupportInfo(SupportGeneralInfo supportGeneralInfo, GameObject parent)
        {
            m_iPos = supportGeneralInfo.iPos;
            m_iPropId = supportGeneralInfo.iPropId;
            m_aimPos = supportGeneralInfo.position;
            m_status = default(SUPPORT_STATUS);
        }

        /// <summary>
        /// Offers the objects the support may hit; true when it hit something this frame.
        /// </summary>
        public virtual bool CollisionObject(List<BY_IBumped> bumpedObjs)
        {
            return false;
        }
    }
}
