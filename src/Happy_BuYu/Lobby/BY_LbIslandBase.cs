using UnityEngine;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One island of the island lobby: its object, its island id (1..5) and the room index it
    /// enters. The island classes in BY_LbIslands override the hooks.
    /// </summary>
    public class BY_LbIslandBase
    {
        public GameObject m_goIsland;
        public int m_iIslandID;
        /// <summary> Index into BY_LbChooseScenePanel.m_lisSceneInfo </summary>
        public int m_iRoomIndex;
        /// <summary> false: the player may not enter yet; the island is shown grey </summary>
        public bool available = true;
        protected Vector3 m_v3ZoomPos;

        public BY_LbIslandBase(GameObject island, int id, int roomtype, Vector3 zoomPos)
        {
            m_goIsland = island;
            m_iIslandID = id;
            m_iRoomIndex = roomtype;
            m_v3ZoomPos = zoomPos;
        }

        public virtual void Update()
        {
        }

        public virtual void SelectIsland()
        {
        }

        public virtual void ResetIsland()
        {
        }

        public void SetIslandPos(Vector3 pos)
        {
            m_goIsland.transform.localPosition = pos;
        }

        /// <summary>
        /// Turns an island the player may not enter grey (BY_LbIslandPanel.grayShader).
        /// </summary>
        public void SetInvalid()
        {
            if (available || BY_LbIslandPanel.instance == null || BY_LbIslandPanel.instance.grayShader == null)
            {
                return;
            }
            Renderer[] renderers = m_goIsland.GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < renderers.Length; i++)
            {
                Material[] mats = renderers[i].materials;
                for (int j = 0; mats != null && j < mats.Length; j++)
                {
                    mats[j].shader = BY_LbIslandPanel.instance.grayShader;
                }
            }
        }
    }
}
