using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The track one fish swims along: a point per logic frame, taken from FishTrackUtil.
    /// </summary>
    public class BY_FishTrack
    {
        private const string TAG = "BY_FishTrack ";

        private Vector3[] m_arrPoints = new Vector3[0];
        private int m_iTrackID = -1;
        private bool m_bBigFish;

        public void Reset(int iTrackID, bool bBigFish)
        {
            m_iTrackID = iTrackID;
            m_bBigFish = bBigFish;
            m_arrPoints = FishTrackUtil.GetTrack(iTrackID);
            if (m_arrPoints == null)
            {
                Debug.LogWarning(TAG + "unknown track id:" + iTrackID);
                m_arrPoints = new Vector3[0];
            }
        }

        public int GetTrackPointSize()
        {
            return m_arrPoints.Length;
        }

        /// <summary>
        /// Position and facing angle (degrees) at a frame of the track; an index outside the
        /// track is clamped to its ends, and an empty track leaves the values as they are.
        /// </summary>
        public void GetIndexTrackPoint(int iIndex, ref float fX, ref float fY, ref float fAngle)
        {
            if (m_arrPoints.Length == 0)
            {
                return;
            }
            iIndex = Mathf.Clamp(iIndex, 0, m_arrPoints.Length - 1);
            fX = m_arrPoints[iIndex].x;
            fY = m_arrPoints[iIndex].y;
            fAngle = m_arrPoints[iIndex].z;
        }
    }
}
