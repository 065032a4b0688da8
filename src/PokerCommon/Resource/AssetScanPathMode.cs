/// <summary>
/// 扫描路径加载
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace PokerCommon.Resource
{
    /// <summary>
    /// Collects absolute file-system paths of ".unity3d" files under a folder below
    /// Application.dataPath, leaving out any path that contains an excluded fragment.
    /// </summary>
    public class AssetScanPathMode : IAssetScanMode
    {
        private bool m_bDone = false;
        private string m_strPath = string.Empty;
        private string[] m_strArrNotLoadAssetPath = new string[] { };
        private List<string> m_lisLoadAssetPath = new List<string>();

        public AssetScanPathMode(string strPath, string[] strArrNotLoadAssetPath)
        {
            m_strPath = Application.dataPath + "/" + strPath;
            // Must be non-null, because scanning reads its Length.
            m_strArrNotLoadAssetPath = strArrNotLoadAssetPath;
        }

        #region IAssetLoadMode
        public void ScanningAssert()
        {
            scanning(m_strPath, m_strArrNotLoadAssetPath);
            // The list is never cleared, so a second call appends every path again.
            m_bDone = true;
        }
        public bool IsDone()
        {
            return m_bDone;
        }
        public List<string> GetAssertPath()
        {
            return m_lisLoadAssetPath;
        }
        #endregion

        #region
        // 递归组装所以的目录资源 strPath=当前路径
        private void scanning(string strPath, string[] strArrNotLoadAssetPath)
        {
            // 子文件夹
            foreach (string eachPath in Directory.GetDirectories(strPath))
            {
                // Subfolders are scanned before the folder's own files, so deeper files come first
                // in the list.
                scanning(eachPath + "/", strArrNotLoadAssetPath);
            }
            // 获取当前路径下所有文件
            bool bFlag = false;
            foreach (string dd in Directory.GetFiles(strPath))
            {
                // Example: "a.unity3d" is kept, while "a.unity3d.meta" and "a.txt" are skipped.
                if (!dd.Contains(".unity3d") || dd.Contains(".unity3d.")) continue;  //只检测未被Unity3d兼容编译过的文件
                bFlag = false;
                // Exclusion is a substring test on the whole path; for example, "ui" also excludes
                // ".../guide.unity3d".
                for (int i = 0; i < strArrNotLoadAssetPath.Length; i++)
                {
                    if (dd.Contains(strArrNotLoadAssetPath[i]))
                    {
                        bFlag = true;
                        break;
                    }
                }
                if (bFlag) continue;

                m_lisLoadAssetPath.Add(dd);
            }
        }
        #endregion
    }
}
