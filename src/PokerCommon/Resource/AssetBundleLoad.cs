/*
 * Loads the assets that a view needs from asset bundle files, in steps driven by InvokeRepeating.
 * It waits for the main scan mode, then runs each extra scan mode in turn and joins the paths they
 * return. It then expands the list with dependencies from a file that is read once per process,
 * and loads one bundle per tick. GameObjects are cloned inactive under the warehouse; each loaded
 * asset is registered through AssetUtil.SetAsset and each bundle is added to the SetLisAssetBundle
 * list. At the end it restores the frame rate, destroys the scan mode and itself, and calls
 * LoadAssetFinal.
 */
using UnityEngine;
using System.Collections.Generic;
using PokerCommon.Util;
using System.IO;
using Sdk;
using PokerCommon.Resource;

namespace PokerCommon.Resource
{
    public class AssetBundleLoad : MonoBehaviour, IAssetLoad
    {
        private List<IAssetScanMode> m_lisOtherAssetScanMode = new List<IAssetScanMode>();
        private List<string> m_lisLoadAssetPath = new List<string>();

        private string m_strAssetBundlePath = null;
        private IAssetLoadEvent m_assetLoadEvent = null;
        private IAssetScanMode m_assetScanMode = null;
        private int m_iOtherCurIndex = 0;
        private int m_iOtherMax = 0;
        private bool m_bAlreadyStarScan = false;
        private GameObject m_wearehous = null;
        private int m_iType = 0;
        private int m_iCurLoadIndex = 0;
        private List<AssetBundle> m_lisAssetBundle = null;

        private int m_iOrginFrameRate = 0;
        private long m_iLastTime = 0;

        /// <summary>
        /// 开始加载Aasset
        /// </summary>
        /// <param name="assetScanMode"></param>
        public void StartLoad(IAssetScanMode assetScanMode
                             , List<IAssetScanMode> lisOtherAssetScanMode
                             , IAssetLoadEvent assetLoadEvent
                             , int iType
                             , GameObject warehouse)
        {
            // The frame-rate setting is replaced by -1 for the load and restored in Next when
            // loading ends.
            m_iOrginFrameRate = Application.targetFrameRate;
            Application.targetFrameRate = -1;
            m_strAssetBundlePath = AssetUtil.GetAssetPath();
            m_wearehous = warehouse;
            m_assetLoadEvent = assetLoadEvent;
            m_assetScanMode = assetScanMode;
            m_iType = iType;

            m_lisOtherAssetScanMode = lisOtherAssetScanMode;
            // The list of extra scan modes must not be null. Its count fixes how many extra scans
            // ListenOtherLoadAssetPathFinal runs.
            m_iOtherMax = lisOtherAssetScanMode.Count;

            // 开始准备将要加载的内容
            m_assetScanMode.ScanningAssert();

            InvokeRepeating("ListenLoadAssetPathFinal", 0.01f, 0.01f);
        }

        /// <summary>
        /// Must be called before loading starts, because LoadAsset adds every opened bundle to this
        /// list.
        /// </summary>
        public void SetLisAssetBundle(List<AssetBundle> lisAssetBundle)
        {
            m_lisAssetBundle = lisAssetBundle;
        }

        private void ListenLoadAssetPathFinal()
        {
            if (!m_assetScanMode.IsDone())
            {
                return;
            }

            // 表示主场景内容的AssetPath准备完成
            m_lisLoadAssetPath = m_assetScanMode.GetAssertPath();
            CancelInvoke("ListenLoadAssetPathFinal");

            InvokeRepeating("ListenOtherLoadAssetPathFinal", 0.001f, 0.001f);
        }

        /// <summary>
        /// Steps through the extra scan modes, one step per tick: start scan i, wait until it is
        /// done, append its paths, then move to i+1. With two modes this runs start 0, wait,
        /// append, start 1, wait, append, then SearchDependAsset.
        /// </summary>
        private void ListenOtherLoadAssetPathFinal()
        {
            if (m_iOtherCurIndex >= m_iOtherMax)
            {
                CancelInvoke("ListenOtherLoadAssetPathFinal");
                // 其他内容加载并取得AssetPath完成，h开始计算depends
                SearchDependAsset();
                return;
            }

            if (!m_bAlreadyStarScan)
            {
                m_bAlreadyStarScan = true;
                m_lisOtherAssetScanMode[m_iOtherCurIndex].ScanningAssert();
                return;
            }

            if (m_bAlreadyStarScan && !m_lisOtherAssetScanMode[m_iOtherCurIndex].IsDone())
            {
                return;
            }

            m_lisLoadAssetPath.AddRange(m_lisOtherAssetScanMode[m_iOtherCurIndex].GetAssertPath());
            m_bAlreadyStarScan = false;
            m_iOtherCurIndex++;
        }

        /// <summary>
        /// A static cache, filled by the first SearchDependAsset in the process and shared by every
        /// later loader. It maps a bundle path to the paths that bundle depends on.
        /// </summary>
        private static Dictionary<string, string[]> m_dicDepInfo = new Dictionary<string, string[]>();
        /// <summary>
        /// 查找依赖的资源
        /// </summary>
        private void SearchDependAsset()
        {
            // Scan paths are turned into the key form used by the dependency file by adding
            // "Resources/" and the resource folder in front.
            for (int i = 0; i < m_lisLoadAssetPath.Count; ++i)
            {
                m_lisLoadAssetPath[i] = "Resources/" + AssetUtil.resRelativeDir + m_lisLoadAssetPath[i];
            }

            if (m_dicDepInfo.Count == 0)
            {
                string strRelaPathFile = m_strAssetBundlePath.Substring(0, m_strAssetBundlePath.LastIndexOf("data/")) + "file_game.dat";
                strRelaPathFile = strRelaPathFile.Replace("/", "\\");
                strRelaPathFile = strRelaPathFile.Replace("file:\\\\", "file://");
                string strContent = File.ReadAllText(strRelaPathFile);
                string[] lisRelaPath = strContent.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);

                // 首先跳过files段
                int iFromIndex = 0;
                // Lines up to and including "</files>" are skipped. Without that line, parsing
                // starts at the first line.
                for (int i = 0; i < lisRelaPath.Length; ++i)
                {
                    if (lisRelaPath[i] == "</files>")
                    {
                        iFromIndex = i + 1;
                        break;
                    }
                }

                for (int i = iFromIndex; i < lisRelaPath.Length; ++i)
                {
                    // Each remaining line is read as "path:dep1,dep2". A line without ':' throws
                    // on arrRelaPath[1], and a repeated path throws in Add.
                    string[] arrRelaPath = lisRelaPath[i].Split(new char[] { ':' });
                    m_dicDepInfo.Add(arrRelaPath[0], arrRelaPath[1].Split(new char[] { ',' }));
                }
            }

            List<string> m_lisLoadAssetPath_Depend = new List<string>();
            // Builds the load order: each path's dependencies first, then the path itself,
            // skipping anything already listed. For example, if A depends on C and B depends on C
            // and D, the order is C, A, D, B.
            for (int i = 0; i < m_lisLoadAssetPath.Count; ++i)
            {
                List<string> lisDep = new List<string>();
                if (m_dicDepInfo.ContainsKey(m_lisLoadAssetPath[i]))
                {
                    lisDep.AddRange(m_dicDepInfo[m_lisLoadAssetPath[i]]);
                }
                lisDep.Add(m_lisLoadAssetPath[i]);

                for (int j = 0; j < lisDep.Count; ++j)
                {
                    if (m_lisLoadAssetPath_Depend.Contains(lisDep[j]))
                    { 
                        continue;
                    }

                    m_lisLoadAssetPath_Depend.Add(lisDep[j]);
                }
            }

            m_lisLoadAssetPath = m_lisLoadAssetPath_Depend;

            // 开始加载Assert
            m_iCurLoadIndex = 0;
            InvokeRepeating("LoadAsset", 0.001f, 0.001f);
        }

        private void LoadAsset()
        {
            // An empty list goes straight to Next, which finishes the load.
            if (m_lisLoadAssetPath.Count == 0)
            {
                Next();
                return;
            }

            string strFilePath = m_strAssetBundlePath + m_lisLoadAssetPath[m_iCurLoadIndex] + ".dat";
            strFilePath = strFilePath.Replace("/", "\\");
            strFilePath = strFilePath.Replace("file:\\\\", "file://");

            // 由于depend资源暂没处理，所以无法判断文件是否真实存在
            if(!File.Exists(strFilePath))
            {
                // Missing files are skipped without a progress report, so the reported counts can
                // jump.
                Next();
                return;
            }

            AssetBundle assertBundle = null;
            assertBundle = AssetBundle.CreateFromFile(strFilePath);
            Debug.LogWarning("AssetBundleLoad加载" + strFilePath);
            UnityEngine.Object assetData = assertBundle.mainAsset;
            // The key drops the prefix added in SearchDependAsset, so the asset is stored under
            // the scan's own path.
            strFilePath = m_lisLoadAssetPath[m_iCurLoadIndex].Replace("Resources/" + AssetUtil.resRelativeDir, string.Empty);
            if (assetData is GameObject)
            {
                GameObject go = (Instantiate(assetData) as GameObject);
                go.transform.parent = m_wearehous.transform;
                go.SetActive(false);
                go.name = go.name.Replace("(Clone)", string.Empty);
                AssetUtil.SetAsset(m_iType, strFilePath, go);
            }
            else
            {
                AssetUtil.SetAsset(m_iType, strFilePath, assetData);
            }

            m_lisAssetBundle.Add(assertBundle);

            if(m_assetLoadEvent != null)
            {
                // Reports progress as the total and the 1-based position of this entry.
                m_assetLoadEvent.SetCurrentProcess(m_lisLoadAssetPath.Count, m_iCurLoadIndex + 1);
            }

            Next();
        }

        /// <summary>
        /// 加载下一个内容，如果加载的内容已到最后来一条，则将此界面索需的加载类移除并加载完成
        /// </summary>
        private void Next()
        {
            // An empty path list reaches here from LoadAsset without reading index 0, and finishes
            // at once.
            m_iCurLoadIndex++;

            // Each tick handles one entry, and the load finishes only after the last one.
            if(m_iCurLoadIndex < m_lisLoadAssetPath.Count)
            {
                return;
            }

            Application.targetFrameRate = m_iOrginFrameRate;
            Resources.UnloadUnusedAssets();
            if(m_assetScanMode is Object)
            {
                Destroy(m_assetScanMode as Object);
            }
            else
            {
                m_assetScanMode = null;
            }
            // Unity's Destroy takes effect later in the frame, so the calls below still run.
            Destroy(this);
            m_assetLoadEvent.LoadAssetFinal();
            // Stops the LoadAsset repeat, which would otherwise keep firing.
            CancelInvoke();
        }
    }
}
