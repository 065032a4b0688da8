using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// One drop to show (coins, gems or a prop) at a screen position; pooled by BY_GameContain.
    /// </summary>
    public class PropGeneralInfo
    {
        public int iPos;
        public Vector3 position;
        public int iPropId;
        public int iPropNum;
        public int iBetValue;
        public int iShotId;
        public int iClickId;
        public int iFishType;
        public bool m_bFountain;
        public bool m_bDisplayGoldNum;
        public bool m_bIsDelayShow;
        public int m_iExtraData;
        public int m_iGlodNumWithoutTax;
    }
}
