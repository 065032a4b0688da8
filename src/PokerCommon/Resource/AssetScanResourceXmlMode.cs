/// <summary>
/// 从Resource文件夹xml配置表里读取预制体加载
/// </summary>
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using PokerCommon.Util;

namespace PokerCommon.Resource
{
    /// <summary>
    /// Reads an XML TextAsset from Resources and lists the "path" attribute of every child of the
    /// element whose "name" matches the scene name.
    /// </summary>
    public class AssetScanResourceXmlMode : IAssetScanMode
    {
        private string m_strFileName;                        // Resource文件夹下xml配置表
        private string m_strSceneName;                       // xml配置表里的节点
        private bool m_bDone = false;
        private string xmlContent = string.Empty;
        private List<string> m_lisLoadAssetPath = new List<string>();
        public AssetScanResourceXmlMode(string strFileName, string strSceneName)
        {
            // The Resources path is resRelativeDir plus the name, without an extension.
            m_strFileName = AssetUtil.resRelativeDir + strFileName;
            m_strSceneName = strSceneName;
        }

        #region IAssetLoadMode
        public void ScanningAssert()
        {
            // If the asset is missing, the method logs and returns with IsDone still false and no
            // paths.
            TextAsset textAtr = Resources.Load(m_strFileName, typeof(TextAsset)) as TextAsset;
            if (textAtr == null)
            {
                Debug.Log("this " + m_strFileName + " not exists");
                return;
            }
            xmlContent = textAtr.text;
            readConfInfo();
            m_bDone = true;
        }
        public List<string> GetAssertPath()
        {
            return m_lisLoadAssetPath;
        }
        public bool IsDone()
        {
            return m_bDone;
        }
        #endregion

        #region
        // 读xml配置文件
        private void readConfInfo()
        {
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the parser from fetching external entities or DTDs.
            doc.XmlResolver = null;
            doc.LoadXml(xmlContent);
            // The expected shape is <documents><x name="scene"><y path="..."/></x></documents>;
            // without a root element named "documents", this line throws.
            XmlNodeList scene_nodeList = doc.SelectSingleNode("documents").ChildNodes;
            XmlElement sceneEle = null;
            foreach (XmlNode scene_xn in scene_nodeList)
            {
                // Each child is cast to XmlElement, so a comment or text node here throws
                // InvalidCastException.
                XmlElement scene_xe = (XmlElement)scene_xn;
                // The first element with a matching name wins, and later duplicates are ignored.
                if (scene_xe.GetAttribute("name") == m_strSceneName)
                {
                    sceneEle = scene_xe;
                    break;
                }
            }
            // When no scene matches, the list stays empty, but ScanningAssert still marks the scan
            // done.
            if (sceneEle == null) return;

            // 添加预制体路径 
            XmlNodeList sceneNodeList = sceneEle.ChildNodes;
            foreach (XmlNode scene_xn in sceneNodeList)
            {
                XmlElement scene_xe = (XmlElement)scene_xn;
                // Paths are added in document order, duplicates included.
                m_lisLoadAssetPath.Add(scene_xe.GetAttribute("path"));
            }
        }
        #endregion
    }
}
