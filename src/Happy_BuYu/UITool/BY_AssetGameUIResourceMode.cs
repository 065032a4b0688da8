/*
 * Builds the in-game UI scan list: the common panel paths, then the HappyUI_li root prefab, then
 * its child panel paths. Each ScanningAssert rebuilds the list from empty. IsDone always returns
 * true, and GetAssertPath returns the same list object.
 */
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using PokerCommon.Resource;

namespace Happy_BuYu.UITool
{
    public class BY_AssetGameUIResourceMode : IAssetScanMode
    {

        private List<string> m_lisPath = new List<string>();
        public void ScanningAssert()
        {
            m_lisPath.Clear();
            m_lisPath.AddRange(BY_GlobalUIConfInfo.GetCommonPathPanel());
            m_lisPath.Add("Common/uiRoot/prefab/HappyUI_li");
            m_lisPath.AddRange(BY_GlobalUIConfInfo.GetSonPathPanel("Common/uiRoot/prefab/HappyUI_li"));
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
