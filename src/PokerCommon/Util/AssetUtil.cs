/*
 * Static cache of loaded Unity assets keyed by an int type, then by a path relative to
 * resRelativeDir. It also gives the per-platform bundle data directory. AssetResourceLoad fills
 * the cache through SetAsset. GetAsset returns a cached entry or loads it from Resources on
 * demand, placing GameObject clones under a scene object named "wearseHouse". GetAsset only loads
 * for type buckets that already exist, and SetAsset(AssetFrom) opens bucket 0. The Destroy methods
 * release one key, one type or everything, and then unload unused resources.
 */
using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Resource;

namespace PokerCommon.Util
{														
	public class AssetUtil
	{
		private const string TAG = "AssetUtil ";	
		//本地路径
		public static string pcPath = Application.dataPath + "/bundle/data/";	  
		/// <summary>
		/// Android and iOS both use persistentDataPath; every other platform uses dataPath.
		/// </summary>
		public static string andriodPath = Application.persistentDataPath + "/bundle/data/";
		public static string iosPath = Application.persistentDataPath + "/bundle/data/";
		
		//加密data下的Resources的相对路径
		public static string resRelativeDir = string.Empty;
		public static object myLock = new object();
		/// <summary>
		/// The outer key is the type and the inner key is the path without the resRelativeDir
		/// prefix.
		/// </summary>
		public static Dictionary<int, Dictionary<string, Object> > m_dicAssets = new Dictionary<int, Dictionary<string, Object> >();
		
		/// <summary>
		/// Looked up by name the first time a GameObject is loaded on demand.
		/// </summary>
		private static GameObject wearseHouse;//资源仓库
		//获取加过Assetbundle路径	
		public static string GetAssetPath()
		{				
			if (Application.platform == RuntimePlatform.Android)
            {
                return andriodPath;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return iosPath;
            }
            else
            {
               	return pcPath;
            }	
		}			
		
		#region
		/// <summary>
		/// The bucket is created even when the key or asset is null, which is how SetAsset(0, null,
		/// null) opens bucket 0. An existing key is overwritten.
		/// </summary>
		public static void SetAsset(int iType, string strKey, Object asset)
		{			
			Dictionary<string, Object> dicAsset;
			if (m_dicAssets.ContainsKey(iType))
			{
				dicAsset = m_dicAssets[iType];
			}
			else
			{
				dicAsset = new Dictionary<string, Object>();
				m_dicAssets[iType] = dicAsset;				
			}
			if (string.IsNullOrEmpty(strKey) || asset == null) return;
			dicAsset[strKey] = asset;
		}
		
		
		/// <summary>
		/// Returns true only for a non-null stored value; destroyed Unity objects compare equal to
		/// null, so destroyed entries count as absent.
		/// </summary>
		public static bool HaveAsset(int iType, string strKey)
		{	
			if (!m_dicAssets.ContainsKey(iType))
			{
				return false;
			}
			Dictionary<string, Object> dicAsset = m_dicAssets[iType];
			if (!dicAsset.ContainsKey(strKey))
			{
				return false;
			}
			if (dicAsset[strKey] == null) return false;
			return true;
		}
		
		/// <summary>
		/// An unknown type returns null with a warning and loads nothing. A missing or destroyed
		/// entry in a known type is loaded on demand.
		/// </summary>
		public static Object GetAsset(int iType, string strKey)
		{			
			if (!m_dicAssets.ContainsKey(iType))
			{
				Debug.LogWarning("AssetUtil GetAsset() iType=" + iType + " not exists");
				return null;
			}
			//预先加载
			Dictionary<string, Object> dicAsset = m_dicAssets[iType];
			if (!dicAsset.ContainsKey(strKey))
			{
				return load(iType, strKey);
			}
		
			if (dicAsset[strKey] == null) return load(iType, strKey);
			return dicAsset[strKey]; 			
		}
        
        /// <summary>
        /// A missing resource returns null and caches nothing. Any other non-GameObject asset is
        /// cached as loaded.
        /// </summary>
        private static Object load(int iType,string strKey)
        {
		    Object asset = Resources.Load(resRelativeDir + strKey);    
	        if (asset != null)
			{
				if (asset is GameObject)
				{
					GameObject go = Object.Instantiate(asset) as GameObject;
					// GameObject.Find only returns active objects, and the search repeats on each
					// load until it succeeds.
					if (null == wearseHouse)
					{
						wearseHouse = GameObject.Find("wearseHouse");
					}
				    if (null != wearseHouse)
					{
				    	go.transform.parent = wearseHouse.transform;
					}
					//关键代码：移动到可视范围外。或者直接销毁。但是肯定不能直接隐藏，隐藏了还是会占内存。
					//清理内存一定要注意
					go.transform.position = new Vector3(10000,0,0);
				    go.SetActive(false);
					go.name = go.name.Replace("(Clone)", string.Empty);
					SetAsset(iType, strKey, go);
					return go;
				}
				else
				{
					SetAsset(iType, strKey, asset);
					return asset;
				}				
			}
			return null;
        }
		
		/// <summary>
		/// Destroy is deferred to the end of the frame, while the cache entry is removed at once.
		/// </summary>
		public static void DestoryAsset(int iType, string strkey)
		{
			Debug.LogError("销毁缓存资源"+strkey);
			if (!m_dicAssets.ContainsKey(iType))
			{
				return;
			}
			Dictionary<string, Object> dicAsset = m_dicAssets[iType];
			if (!dicAsset.ContainsKey(strkey))
			{
				return;
			}		
			Object.Destroy(dicAsset[strkey]);
			dicAsset.Remove(strkey);	
			Resources.UnloadUnusedAssets();
		}
		
		/// <summary>
		/// GameObjects are destroyed, AudioClips are kept alive, and other assets are just dropped.
		/// The bucket is emptied but kept, so GetAsset still loads on demand for this type.
		/// </summary>
		public static void DestroyAsset(int iType)
		{
			Debug.LogWarning("销毁缓存资源类型" + iType);
			if (!m_dicAssets.ContainsKey(iType))
			{
				return;
			}
			
			Dictionary<string, Object> dicAsset = m_dicAssets[iType];
			foreach (KeyValuePair<string, Object> kvp in dicAsset)
			{
				if (kvp.Value is AudioClip)	continue;
                else if (kvp.Value is GameObject)
				{
					Object.Destroy(kvp.Value);
				}
			}
			m_dicAssets[iType].Clear();
			DestroyUnusedAssets();
		}
		
		/// <summary>
		/// DestroyImmediate with true may destroy assets as well as instances. All buckets are
		/// removed, so GetAsset returns null for every type until SetAsset recreates one.
		/// </summary>
		public static void DestoryAsset()
		{
			Debug.LogWarning("销毁全部缓存资源");
			// 内存在不断释放
			AssetResourceLoad.loadCount = 0;
			foreach (KeyValuePair<int, Dictionary<string, Object>> kvp in m_dicAssets)
			{
				foreach (KeyValuePair<string, Object> kkvp in kvp.Value)
				{
					if (kkvp.Value is AudioClip) continue;
					else if (kkvp.Value is GameObject)
					{
						Object.DestroyImmediate(kkvp.Value, true);
					}				
				}
			}
			m_dicAssets.Clear();
			
			DestroyUnusedAssets();
		}
		
		public static void DestroyUnusedAssets()
		{
			Resources.UnloadUnusedAssets();	
		}
        #endregion

		/// <summary>
		/// 资源来源
		/// </summary>
		public enum AssetFrom
		{
			Excel,
		}

		//捕鱼通用资源的类型（与公共资源同一类）
		public static int BYASSETS = 0;

		/// <summary>
		/// Only one source exists, and it is the default.
		/// </summary>
		public static AssetFrom m_assetFrom = AssetFrom.Excel;

		/// <summary>
		/// Sets where assets come from and opens the common type bucket 0, so GetAsset(0, path)
		/// loads from Resources on demand before any loader has run.
		/// </summary>
		public static void SetAsset(AssetFrom assetFrom)
		{
			m_assetFrom = assetFrom;
			SetAsset(0, null, null);
		}
	}
}
