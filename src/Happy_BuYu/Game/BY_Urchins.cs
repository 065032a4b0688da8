using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Urchin fish: swims its track until a fish throws it; then it flies straight at the given
    /// angle and speed, or homes in on the fish it is told to track, until it leaves the board.
    /// </summary>
    public class BY_Urchins : BY_FishBase
    {
        private const string TAG = "BY_Urchins ";

        /// <summary>
        /// Main id of the fish that threw this urchin; -1 while it is free.
        /// </summary>
        public int m_iShotID = -1;

        private int m_iTargetSubID = -1;
        private float m_fEjectAngle;
        private float m_fEjectSpeed;

        /// <summary>
        /// Past this distance from the centre of the fish plane the urchin is off the board.
        /// </summary>
        private const float BOARD_HALF_WIDTH = 12f;
        private const float BOARD_HALF_DEPTH = 8f;

        public override bool SetFishInfo(FishGeneralInfo fishGeneralInfo)
        {
            m_iShotID = -1;
            m_iTargetSubID = -1;
            return base.SetFishInfo(fishGeneralInfo);
        }

        /// <summary>
        /// Thrown by fish (iFishMainID, iFishSubID): angle in degrees (0 along +y of the fish
        /// plane), speed in hundredths of a unit per frame.
        /// </summary>
        public void HandleEjection(int iFishMainID, int iFishSubID, int iAngle, int iInitSpeed)
        {
            m_iShotID = iFishMainID;
            m_iTargetSubID = -1;
            m_fEjectAngle = iAngle;
            m_fEjectSpeed = iInitSpeed / 100f;
            if (m_pFishBodyInfo != null)
            {
                m_iX = m_pFishBodyInfo.transform.localPosition.x;
                m_iY = m_pFishBodyInfo.transform.localPosition.z;
            }
        }

        /// <summary>
        /// From now on the urchin heads for the sub fish iFishSubID of its thrower's group.
        /// </summary>
        public void HanleTrackTarget(int iFishSubID)
        {
            m_iTargetSubID = iFishSubID;
        }

        protected override void NormalUpdate()
        {
            if (m_iShotID == -1)
            {
                base.NormalUpdate();
                return;
            }

            if (m_iTargetSubID >= 0 && BY_FishContain.m_instance != null)
            {
                BY_FishBase target = BY_FishContain.m_instance.GetFish(m_iShotID, m_iTargetSubID);
                if (target != null && target.m_pFishBodyInfo != null)
                {
                    Vector3 targetPos = target.m_pFishBodyInfo.transform.localPosition;
                    m_fEjectAngle = Mathf.Atan2(targetPos.x - m_iX, targetPos.z - m_iY) * Mathf.Rad2Deg;
                }
            }

            m_iX += Mathf.Sin(m_fEjectAngle * Mathf.Deg2Rad) * m_fEjectSpeed;
            m_iY += Mathf.Cos(m_fEjectAngle * Mathf.Deg2Rad) * m_fEjectSpeed;
            m_dAngleValue = m_fEjectAngle;
            m_pFishBodyInfo.transform.localPosition = new Vector3(m_iX, m_fFishDepth, m_iY);
            m_pFishBodyInfo.transform.rotation = Quaternion.Euler(new Vector3(0, m_fEjectAngle, 0));

            if (Mathf.Abs(m_iX) > BOARD_HALF_WIDTH || Mathf.Abs(m_iY) > BOARD_HALF_DEPTH)
            {
                HandleOutBoard();
            }
        }
    }
}
