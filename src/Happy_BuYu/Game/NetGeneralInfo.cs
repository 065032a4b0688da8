using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// One net to show on the board; pooled by BY_GameContain.
    /// </summary>
    public class NetGeneralInfo
    {
        public int iNetID;
        public int iPos;
        public BY_GameGlobalParam.NetClassType netType;
        public Vector3 position;
        public uint iBetValue;
    }
}
