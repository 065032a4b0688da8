using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Fishing nets that open where a bullet exploded: each shows the net of its player's gun
    /// for a short while and then goes back to the pool.
    /// </summary>
    public class BY_NetContain
    {
        private const string TAG = "BY_NetContain ";

        public const string NET_PATH = "Game/net/prefab/net_";
        /// <summary>
        /// A net stays this many logic frames (1 s).
        /// </summary>
        public const int NET_LIFE_FRAMES = 20;

        private class Net
        {
            public GameObject body;
            public string strKey;
            public int iLeftFrames;
        }

        private List<Net> m_lisNets = new List<Net>();
        private GameObject m_netContain;

        public BY_NetContain()
        {
            m_netContain = new GameObject("netContain");
        }

        /// <summary>
        /// Opens the net of table seat iPos's gun at a world position.
        /// </summary>
        public void AddNet(int iPos, Vector3 position, int iBetValue)
        {
            Net net = new Net();
            net.strKey = NET_PATH + BY_GunBase.GetPlayerGunID(iPos);
            net.iLeftFrames = NET_LIFE_FRAMES;
            if (BY_GameContain.Instance() != null)
            {
                net.body = BY_GameContain.Instance().GetGameObject(net.strKey);
            }
            if (net.body != null)
            {
                net.body.transform.parent = m_netContain.transform;
                net.body.transform.position = position;
                net.body.SetActive(true);
            }
            m_lisNets.Add(net);
        }

        /// <summary>
        /// One logic frame: nets whose time is up are put away.
        /// </summary>
        public void Update()
        {
            for (int i = m_lisNets.Count - 1; i >= 0; i--)
            {
                Net net = m_lisNets[i];
                net.iLeftFrames--;
                if (net.iLeftFrames > 0)
                {
                    continue;
                }
                if (net.body != null && BY_GameContain.Instance() != null)
                {
                    BY_GameContain.Instance().ReturnGameObject(net.strKey, net.body, true);
                }
                m_lisNets.RemoveAt(i);
            }
        }
    }
}
