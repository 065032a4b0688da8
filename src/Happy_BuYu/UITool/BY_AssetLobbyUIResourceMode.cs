/*
 * Builds the lobby UI scan list, which holds only the common panel paths and is cleared and
 * refilled on each ScanningAssert. IsDone always returns true, and GetAssertPath hands out the
 * live list.
 */
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using PokerCommon.Resource;

namespace Happy_BuYu.UITool
{
    public class BY_AssetLobbyUIResourceMode : IAssetScanMode
    {

        private List<string> m_lisPath = new List<string>();
        public void ScanningAssert()
        {
            m_lisPath.Clear();
            m_lisPath.AddRange(BY_GlobalUIConfInfo.GetCommonPathPanel());
        }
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
