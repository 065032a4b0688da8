using System;
using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One recorded flight path over the island lobby (used by the seagulls): a position and a
    /// rotation (euler angles) per frame, index for index.
    /// </summary>
    [Serializable]
    public class BossAppearTrack
    {
        public int iTrackID;
        public List<Vector3> lisPostion = new List<Vector3>();
        public List<Vector3> lisRotation = new List<Vector3>();
    }
}
