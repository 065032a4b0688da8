/*
 * Static helpers for asset paths, frame settings, reading file bytes and recording notice ids.
 * IfResourcesLoad selects the path scheme: Resources-relative on every platform except the Windows
 * standalone player, which gets a full path under "Resources/". GetFileContent reads through
 * Resources.Load, and GetFileContentNoResource reads straight from disk. SaveNotifyInfo keeps a
 * comma-separated list of date-prefixed ids in nid.txt and never writes the same id twice.
 */
using System;
using System.IO;
using Sdk;
using UnityEngine;
using PokerUtil;
using PokerCommon.Util;
using Happy_BuYus.Util;
namespace Happy_BuYu.GlobalVO
{
    public class BY_GlobalMethod
    {
        private const string TAG = "Happy_BuYu.GlobalVO.BY_GlobalMethod ";

        public static bool IfResourcesLoad()
        {
            // Only the Windows standalone player returns false. The editor and every other
            // platform load through Resources.
            return Application.platform != RuntimePlatform.WindowsPlayer;
        }

        /// <summary>
        /// strFilePath 文件路径全名 
        /// 用于区分编辑器模式和正常打包模式的路径
        /// </summary>
        public static string GetLoadFileFullPath(string sSamplePath)
        {
            if (IfResourcesLoad())
            {
                return AssetUtil.resRelativeDir + sSamplePath;
            }
            else
            {
                // The Windows player path is AssetUtil.GetAssetPath(), then "Resources/", then the
                // relative dir and the sample path.
                return AssetUtil.GetAssetPath() + "Resources/" + AssetUtil.resRelativeDir + sSamplePath;
            }
        }

        /// <summary>
        /// 设置游戏设计信息
        /// </summary>
        public static void SetDesignInfo()
        {
            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "设置游戏设计信息");
            }

            //游戏帧率
            Application.targetFrameRate = 30;

            // Unity ignores targetFrameRate while vSync is on, so vSync is turned off to let the
            // 30 fps cap apply.
            QualitySettings.vSyncCount = 0;
            RenderSettings.ambientLight = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            return;
        }

        /// <summary>
        /// 获取文件内容
        /// </summary>
        public static byte[] GetFileContent(string strFilePath)
        {
            byte[] bytes = null;
            TextAsset textAsset = Resources.Load(strFilePath, typeof(TextAsset)) as TextAsset;
            if (textAsset != null)
            {
                if (textAsset.bytes.Length > 0)
                {
                    // The bytes are copied into a fresh array before UnloadAsset releases the
                    // TextAsset. An empty or missing asset leaves bytes null and logs an error.
                    bytes = new byte[textAsset.bytes.Length];
                    Array.Copy(textAsset.bytes, bytes, bytes.Length);
                }
                Resources.UnloadAsset(textAsset);
            }
            if (bytes == null)
            {//直接返回
                Debug.LogError(TAG + string.Format("{0}---read fail", strFilePath));
            }
            return bytes;
        }

        public static byte[] GetFileContentNoResource(string strFilePath)
        {
            byte[] bytes = null;

            // FileMode.Open throws if the file does not exist. An empty file returns null.
            using (FileStream fs = File.Open(strFilePath, FileMode.Open, FileAccess.Read))
            {
                if (fs.Length > 0)
                {
                    bytes = new byte[fs.Length];
                    fs.Read(bytes, 0, bytes.Length);
                }
                fs.Close();
            }
            return bytes;
        }

        /// <summary>
        /// 保存通知消息
        /// </summary>
        /// <param name="iNID"></param>
        public static void SaveNotifyInfo(int iNID)
        {
            string strSavePath = GameSet.resFullPath + "nid.txt";
            // The current date string from Tools.getCurrentDateStr(0) is prefixed to the id, and
            // the result is parsed back to int. int.Parse throws if the combined digits exceed int
            // range.
            iNID = int.Parse(Tools.getCurrentDateStr(0) + iNID);
            if (!File.Exists(strSavePath))
            {
                Tools.writeFileFromString(iNID.ToString(), strSavePath);
            }
            else
            {
                string content = File.ReadAllText(strSavePath);
                //不存在就追加进去
                if (Array.IndexOf(content.Trim().Split(','), iNID.ToString()) == -1)
                {
                    content += "," + iNID;
                    Tools.writeFileFromString(content, strSavePath);
                }
            }
        }
    }
}
