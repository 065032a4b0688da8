using UnityEngine;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Lobby panel with the chosen room's details; the golden-miner map hides it while open.
    /// </summary>
    public class BY_LbRoomInfoPanel : MonoBehaviour
    {
        private const string TAG = "BY_LbRoomInfoPanel ";

        public static BY_LbRoomInfoPanel self;

        void Awake()
        {
            self = this;
        }

        void OnDestroy()
        {
            if (self == this)
            {
                self = null;
            }
        }
    }
}
