using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// One support effect (nuclear bomb, mine, guard) to place on the board.
    /// </summary>
    public class SupportGeneralInfo
    {
        public int iPropId;
        public int iPos;
        public Vector3 position;
        public int iPower;
        public BY_GameGlobalParam.SupportClassType supportType;
    }
}
