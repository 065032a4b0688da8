/*
 * Loads the assets that one scan mode lists from Resources, one per frame in a coroutine.
 * StartLoad begins the scan and checks every 0.01 s until it is done; each path is then loaded,
 * GameObjects are cloned inactive under the warehouse, and each asset is registered through
 * AssetUtil.SetAsset, with progress reported after it. After the last asset, or at once when there
 * are none, LoadFinal frees unused assets, destroys the scan mode and this component, and calls
 * LoadAssetFinal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PokerCommon.Util;
using PokerCommon.Resource;

namespace PokerCommon.Resource
{
    public class AssetCoroutineResourceLoad : MonoBehaviour, IAssetLoad
    {
        private List<string> m_lisLoadAssetPath = new List<string>();	

        private IAssetLoadEvent m_assetLoadEvent = null;
        private IAssetScanMode m_assetScanMode = null;
        private GameObject m_wearehous = null;
        private int m_iType = 0;
        private int m_iCurLoadIndex = 0;

        /// <summary>
        /// 开始加载Aasset
        /// </summary>
        /// <param name="assetScanMode">AssetScanMode.</param>
        public void StartLoad(IAssetScanMode assetScanMode
                             , List<IAssetScanMode> lisAssetScanMode
                             , IAssetLoadEvent assetLoadEvent
                             , int iType
                             , GameObject warehouse)
        {
            m_wearehous = warehouse;
            m_assetLoadEvent = assetLoadEvent;
            m_assetScanMode = assetScanMode;
            m_iType = iType;

            // 开始准备将要加载的内容
            m_assetScanMode.ScanningAssert();

            InvokeRepeating("ListenLoadAssetPathFinal", 0.01f, 0.01f);
        }

        private void ListenLoadAssetPathFinal()
        {
            if (!m_assetScanMode.IsDone())
            {
                return;
            }

            // 表示AssetPath准备完成
            m_lisLoadAssetPath = m_assetScanMode.GetAssertPath();
            
            CancelInvoke("ListenLoadAssetPathFinal");

            StartCoroutine(StarLoadAsset());
        }

        private IEnumerator StarLoadAsset()
        {		
            if (m_lisLoadAssetPath.Count == 0)
            {
                LoadFinal();
                yield break;
            }

            for (int i = 0; i < m_lisLoadAssetPath.Count; ++i)
            {
                LoadAsset(m_lisLoadAssetPath[i]);

                // Yields one frame between loads, so each frame loads only one asset.
                yield return 0;
            }
        }

        /// <summary>
        /// 寻找资源
        /// </summary>
        /// <param name="path"></param>
        private void LoadAsset(string path)
        {
            // The path is relative to the resource folder inside Resources. A missing asset comes
            // back as null, which is not a GameObject, so null is registered as it is.
            Object assetData = Resources.Load(AssetUtil.resRelativeDir + path);
            Debug.LogWarning("AssetCoroutineResourceLoad加载" + AssetUtil.resRelativeDir + path);
            //判断是否为gameobject储存到相应位置
            if (assetData is GameObject)
            {
                GameObject go = (Instantiate(assetData) as GameObject);
                go.transform.parent = m_wearehous.transform;
                go.SetActive(false);
                go.name = go.name.Replace("(Clone)", string.Empty);
                AssetUtil.SetAsset(m_iType, path, go);
            }
            else
            {
                AssetUtil.SetAsset(m_iType, path, assetData);
            }

            m_iCurLoadIndex++;

            if(m_assetLoadEvent != null)
            {
                // Progress is the total and the count loaded so far, so the last call reports
                // total equal to count.
                m_assetLoadEvent.SetCurrentProcess(m_lisLoadAssetPath.Count, m_iCurLoadIndex);
            }

            // With an empty path list this is never reached; StarLoadAsset finishes that case
            // itself.
            if (m_iCurLoadIndex >= m_lisLoadAssetPath.Count)
            {
                LoadFinal();
            }
        }

        /// <summary>
        /// Ends the load: releases unused assets and the scan mode, removes this component and
        /// tells the listener.
        /// </summary>
        private void LoadFinal()
        {
            Resources.UnloadUnusedAssets();
            CancelInvoke();
            if (m_assetScanMode is Object)
            {
                Destroy(m_assetScanMode as Object);
            }
            else
            {
                m_assetScanMode = null;
            }
            Destroy(this);
            m_assetLoadEvent.LoadAssetFinal();
        }

    }
}
