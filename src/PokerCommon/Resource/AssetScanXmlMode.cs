/// <summary>
/// 根据xml，来扫描路径加载
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using PokerCommon.Util;

namespace PokerCommon.Resource
{
	/// <summary>
	/// Reads the same XML layout as AssetScanResourceXmlMode, but takes it from the main asset of
	/// an asset bundle file on disk. Init must run before ScanningAssert.
	/// </summary>
	public class AssetScanXmlMode : MonoBehaviour, IAssetScanMode
	{
		private string m_strAssetBundlePath;
		private string m_strFileName;
		private string m_strSceneName;
		private bool m_bDone = false;
        private string xmlContent = string.Empty;
		private List<string> m_lisLoadAssetPath = new List<string>();
		
		#region 初始化
		public void Init(string strFileName, string strSceneName)
		{	
			// Example: on PC with resRelativeDir "res/" and name "cfg", the path is pcPath +
			// "Resources/res/cfg.dat".
			m_strFileName = AssetUtil.GetAssetPath() + "Resources/" + AssetUtil.resRelativeDir + strFileName + ".dat";
			m_strSceneName = strSceneName;
			
			// 这里面的路径符号在window下和android下的形式都不兼容，需要统一
			m_strFileName = m_strFileName.Replace("/", "\\");
			m_strFileName = m_strFileName.Replace("file:\\\\", "file://");
		}
        #endregion

        #region
		public void ScanningAssert()
		{				
			AssetBundle ab = null; 						
			// Loads the bundle synchronously; the XML text comes from its main asset's ToString.
			ab = AssetBundle.CreateFromFile(m_strFileName);     // 文件相对路径
			Object obj = ab.mainAsset;
			xmlContent = obj.ToString();
			readConfInfo();
			// Unload(true) also frees the objects loaded from the bundle; this is safe here
			// because the XML is already copied into a string.
			ab.Unload(true);		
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
		// 读xml配置文件
		private void readConfInfo()
 		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(xmlContent);
			XmlNodeList scene_nodeList = doc.SelectSingleNode("documents").ChildNodes;
			XmlElement sceneEle = null;
			foreach (XmlNode scene_xn in scene_nodeList)
			{
				XmlElement scene_xe = (XmlElement)scene_xn;
				if (scene_xe.GetAttribute("name") == m_strSceneName)
				{
					sceneEle = scene_xe;
					break;
				}
			}
			// When no scene matches, the list stays empty, though the scan is still marked done.
			if (sceneEle == null) return;

			// 添加预制体路径 
			XmlNodeList sceneNodeList = sceneEle.ChildNodes;
			foreach (XmlNode scene_xn in sceneNodeList)
			{
				XmlElement scene_xe = (XmlElement)scene_xn;
				// Each child element adds its "path" attribute in document order.
				m_lisLoadAssetPath.Add(scene_xe.GetAttribute("path"));	
			}
		}
        #endregion
	}
}
