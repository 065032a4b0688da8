using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Asset holding the lobby's recorded flight paths ("NewLobby/seamew/seamew_track").
    /// </summary>
    public class BossAppearanceData : ScriptableObject
    {
        public List<BossAppearTrack> lisBossAppearAni = new List<BossAppearTrack>();
    }
}
