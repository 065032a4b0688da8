using System.Collections.Generic;
using PokerCommon.Resource;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Game-scene preload list that depends on the player: the barrel, bullet and net prefabs of
    /// every cannon the player owns (equipped or in the pack), and of the default cannon.
    /// </summary>
    public class BY_AssetDynamicScanMode : IAssetScanMode
    {
        private List<string> m_lisPath = new List<string>();

        public void ScanningAssert()
        {
            m_lisPath.Clear();
            AddGun(BY_GunBase.DEFAULT_GUN_ID);
            for (int i = 0; i < BY_GlobalData.m_equipmentWeapons.Count; i++)
            {
                AddGun(BY_GlobalData.m_equipmentWeapons[i].sPropID);
            }
            for (int i = 0; i < BY_GlobalData.m_packWeapons.Count; i++)
            {
                AddGun(BY_GlobalData.m_packWeapons[i].sPropID);
            }
        }

        private void AddGun(int iGunID)
        {
            string[] arrPath = new string[] {
                BY_GunBase.GUN_PATH + iGunID,
                BY_ShotContain.SHOT_PATH + iGunID,
                BY_NetContain.NET_PATH + iGunID };
            for (int i = 0; i < arrPath.Length; i++)
            {
                if (!m_lisPath.Contains(arrPath[i]))
                {
                    m_lisPath.Add(arrPath[i]);
                }
            }
        }

        /// <summary>
        /// Paths come from data already in memory, so the scan is always done.
        /// </summary>
        public bool IsDone()
        {
            return true;
        }

        public List<string> GetAssertPath()
        {
            return m_lisPath;
        }
    }
}
