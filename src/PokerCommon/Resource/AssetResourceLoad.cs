/*
 * Gathers asset paths from one primary scan mode plus any extras, then loads them one at a time on
 * a repeating 0.1 s timer. Each asset is loaded with Resources.Load and cached in AssetUtil under
 * an int type. A GameObject is cached as an inactive clone parented to a warehouse object, and a
 * line is appended to a log file for each real load. Progress goes to the load event after every
 * tick. When the last path is handled, it unloads unused resources, stops the timer, disposes the
 * scan modes, destroys this component and calls LoadAssetFinal. StartLoad must be called first,
 * because it does all scanning synchronously.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Sdk;
using PokerCommon.Util;

namespace PokerCommon.Resource
{
    /// <summary>
    /// 资源读取(web加载的最终方式)
    /// </summary>
    public class AssetResourceLoad : MonoBehaviour, IAssetLoad
    {
        private const string TAG = "AssetResourceLoad ";

        #region
        /// <summary>
        /// Holds the primary scan mode followed by the extra ones; it is cleared when loading
        /// finishes.
        /// </summary>
        private List<IAssetScanMode> m_lisAssetScanMode = new List<IAssetScanMode>();	
        /// <summary>
        /// Flat list of the paths from all scan modes, in scan-mode order; LoadAsset walks it by
        /// m_iCurLoadIndex.
        /// </summary>
        private List<string> m_lisLoadAssetPath = new List<string>();
        private IAssetLoadEvent m_assetLoadEvent;
        private GameObject m_wearehous;
        /// <summary>
        /// Outer key of the AssetUtil cache under which every asset of this run is stored.
        /// </summary>
        private int m_iType;
        private int m_iCurScanPathIndex;
        /// <summary>
        /// Index of the path the next tick handles; it advances by one per tick.
        /// </summary>
        private int m_iCurLoadIndex;
        /// <summary>
        /// Static count of real Resources.Load calls across all loaders; skipped paths do not
        /// count, and AssetUtil.DestoryAsset() resets it to 0.
        /// </summary>
        public static int loadCount = 0;

        #region 资源读取
        /// <summary>
        /// Example: a primary mode yielding 2 paths and extras yielding 0 and 5 give 7 paths, which
        /// finish in 7 ticks, about 0.7 s. The extra list must be non-null, since AddRange throws
        /// on null.
        /// </summary>
        public void StartLoad(IAssetScanMode assetScanMode, List<IAssetScanMode> lisAssetScanMode, IAssetLoadEvent assetLoadEvent, int iType, GameObject warehouse)
        {
            m_wearehous = warehouse;
            m_assetLoadEvent = assetLoadEvent;
            m_lisAssetScanMode.Add(assetScanMode);
            m_lisAssetScanMode.AddRange(lisAssetScanMode);
            m_iType = iType;

            for (int i = 0; i < m_lisAssetScanMode.Count; i++)
            {
                IAssetScanMode tempItem = m_lisAssetScanMode[i];
                tempItem.ScanningAssert();
                m_lisLoadAssetPath.AddRange(tempItem.GetAssertPath());
            }
            // The tick is found by method name, so renaming LoadAsset silently stops loading.
            InvokeRepeating("LoadAsset", 0.1f, 0.1f);
        }
        #endregion

        #region 加载资源(资源加载最终方式)
        //加载资源(每0.1秒调用一次)
        private void LoadAsset()
        {
            // An empty path list finishes on the first tick without loading anything.
            if (m_lisLoadAssetPath.Count <= 0)
            {
                m_lisAssetScanMode.Clear();
                Destroy(this);
                m_assetLoadEvent.LoadAssetFinal();
                return;
            }

            string strLoadAssetPath = m_lisLoadAssetPath[m_iCurLoadIndex];
            // A path already cached for this type is skipped but still counts toward progress and
            // completion.
            if (AssetUtil.HaveAsset(m_iType, strLoadAssetPath))
            {
                Debug.LogWarning(strLoadAssetPath + "已加载过跳过");
            }
            else
            {
                // The load path is resRelativeDir plus the path, while the cache key is the bare
                // path.
                UnityEngine.Object obj = Resources.Load(AssetUtil.resRelativeDir + strLoadAssetPath);
                ++loadCount;
                Debug.LogWarning("AssetResourceLoad AssetResourceLoad加载 " + AssetUtil.resRelativeDir + strLoadAssetPath);
                Debug.LogWarning("AssetResourceLoad 加载计数=" + loadCount);

                //写日志
                string strLog = null;
                string strTime = Sdk.Tools.UnityTimeToFormat(Sdk.Tools.GetTime_Local(), "yyyy-MM-dd HH:mm:ss");
                // A missing asset is still logged, with a marker, and passed to SetAsset; SetAsset
                // stores nothing for null but still creates the type bucket.
                if (obj == null)
                {
                    Debug.LogError(strLoadAssetPath + "不存在");
                    strLog = strTime + " - " + loadCount + "." + AssetUtil.resRelativeDir + strLoadAssetPath + "(预先加载)  //不存在但是尝试加载 \r\n";
                }
                else
                {
                    strLog = strTime + " - " + loadCount + "." + AssetUtil.resRelativeDir + strLoadAssetPath + "(预先加载)\r\n";
                }
                // The log file is opened, appended and closed once per loaded asset.
                StreamWriter sw = File.AppendText(Sdk.Tools.getSDRootPath() + "loadLog.txt");
                sw.WriteLine(strLog);
                sw.Close();
                if (obj is GameObject)
                {
                    // The clone, not the prefab, is cached; m_wearehous must be non-null here.
                    GameObject go = Instantiate(obj) as GameObject;
                    go.transform.parent = m_wearehous.transform;
                    go.SetActive(false);
                    // Removing "(Clone)" keeps the clone's name equal to the prefab name.
                    go.name = go.name.Replace("(Clone)", string.Empty);                  // 为了统一使用，要把(Clone)去掉
                    AssetUtil.SetAsset(m_iType, strLoadAssetPath, go);
                }
                else
                {
                    AssetUtil.SetAsset(m_iType, strLoadAssetPath, obj);
                }
            }

            if (m_assetLoadEvent != null)
            {
                // Arguments are the total and the done count; for example, index 2 of 7 paths
                // reports (7, 3).
                m_assetLoadEvent.SetCurrentProcess(m_lisLoadAssetPath.Count, m_iCurLoadIndex + 1);
            }

            // 已经加载完成
            if (m_iCurLoadIndex + 1 >= m_lisLoadAssetPath.Count)
            {
                // Completion is reached when the path just handled was the last one, for example
                // index 6 of 7.
                Resources.UnloadUnusedAssets();

                // Stops the repeating tick before the component is destroyed.
                CancelInvoke();

                for (int i = 0; i < m_lisAssetScanMode.Count; i++)
                {
                    // Scan modes that are Unity Objects, such as the MonoBehaviour
                    // AssetScanXmlMode, are destroyed; plain ones are only released.
                    if (m_lisAssetScanMode[i] is Object)
                    {
                        Destroy(m_lisAssetScanMode[i] as Object);
                    }
                    else
                    {
                        m_lisAssetScanMode[i] = null;
                    }
                }
                m_lisAssetScanMode.Clear();
                Destroy(this);
                m_assetLoadEvent.LoadAssetFinal();
            }
            // Moves to the next path for the following tick.
            m_iCurLoadIndex++;
        }
        #endregion
        #endregion
    }
}
