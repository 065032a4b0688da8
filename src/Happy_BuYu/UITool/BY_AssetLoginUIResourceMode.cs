/*
 * Keeps the login UI scan list empty: ScanningAssert only clears it, IsDone always returns true,
 * and GetAssertPath returns that same empty list.
 */
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using PokerCommon.Resource;

namespace Happy_BuYu.UITool
{
    public class BY_AssetLoginUIResourceMode:IAssetScanMode
    {

        private List<string> m_lisPath=new List<string>();
        /// <summary>
        /// 扫描下载图片
        /// </summary>
        public void ScanningAssert()
        {
            m_lisPath.Clear();
        }
        /// <summary>
        /// 下载是否完成
        /// </summary>
        /// <returns></returns>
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
