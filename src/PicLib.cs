/*
 * Resolves picture entries from lib_Pic.xml and applies them to UI sprites and textures, picking
 * the atlas or folder for the current language. LoadConfig parses rows into ConfInfo_PicLib, and
 * LoadConfig_Md5 parses an optional file-name-to-MD5 table. ParseConf then points the static lists
 * at those loaded lists and rebuilds the special per-language remap table. The public setters find
 * an entry by number or by name and pass it to SetUISprite or SetUITexture. Those load the
 * resource through Resources.Load, apply rotation and size, and write problems to a replacement
 * log when a parent object is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using Utilities;
using Happy_BuYu.Data;
using Happy_BuYu.GlobalVO;
using Sdk;

public class PicLib
{
    public const string TAG = "PicLib ";
	/// <summary>
	/// Name of the file that every replacement log write appends to, under GameSet.resFullPath.
	/// </summary>
	public const string fileName_Log = "log_PicReplace.txt";
    
    /// <summary>
    /// LoadConfig rebuilds both lists and ConfInfo_PicLib.Init fills them. Init only logs a
    /// duplicate and still keeps the entry.
    /// </summary>
    public static List<string> numArr_PicLib; //为了做编号重名的检查
    public static List<string> nameArr_PicLib; //为了做图片名称重名的检查

    public PicLib()
    {

    }

    /// <summary>
    /// After ParseConf these refer to the lists inside the BY_ConfGameData that was passed in, not
    /// to copies of them.
    /// </summary>
    private static List<ConfInfo_PicLib> confDataArr_PicLib = new List<ConfInfo_PicLib>();
    private static List<ConfInfo_DownloadResMd5> confDataArr_DownloadResMd5 = new List<ConfInfo_DownloadResMd5>();

    /// <summary>
    /// Maps a requested key to a per-language replacement key. Only the two sprite setters consult
    /// it; the texture setters do not.
    /// </summary>
    private static Dictionary<string, Dictionary<int, string>> confDataArr_Spe = new Dictionary<string, Dictionary<int, string>>();

    public static bool ParseConf(BY_ConfGameData data)
    {
        confDataArr_PicLib = data.confDataArr_PicLib;
        confDataArr_DownloadResMd5 = data.confDataArr_DownloadResMd5;
        SetSpeConfData();

		return true;
    }

    /// <summary>
    /// Rebuilt from scratch on every ParseConf. It has one key, prop_51, with entries for four
    /// languages: under Vietnamese prop_51 resolves to prop_51_3, while Chinese and English keep
    /// prop_51.
    /// </summary>
    private static void SetSpeConfData()
    {
        confDataArr_Spe = new Dictionary<string, Dictionary<int, string>>();
        Dictionary<int, string> dict_PayEntrance_Priority = new Dictionary<int, string>();
        dict_PayEntrance_Priority.Add((int)BY_CenterServerManage.LanguageType.LanguageType_Chinese, "prop_51");
        dict_PayEntrance_Priority.Add((int)BY_CenterServerManage.LanguageType.LanguageType_English, "prop_51");
        dict_PayEntrance_Priority.Add((int)BY_CenterServerManage.LanguageType.LanguageType_ChineseTraditional, "prop_51_2");
        dict_PayEntrance_Priority.Add((int)BY_CenterServerManage.LanguageType.LanguageType_Vietnam, "prop_51_3");
        confDataArr_Spe.Add("prop_51", dict_PayEntrance_Priority);
    }

    /// <summary>
    /// 设置UISprite的图片，按照图片名
    /// </summary>
    public static void SetUISpriteName(UISprite spr, string num, bool isMakePixelPerfect = true, int w = 0, int h = 0)
    {
        if (spr == null || string.IsNullOrEmpty(num)) {
            return;
        }
        // Only the sprite name changes, inside the sprite's current atlas; no table lookup or
        // atlas swap happens.
        spr.spriteName = num;
        // Width and height are set after MakePixelPerfect so an explicit size overrides the native
        // one. A value of zero or less keeps the size MakePixelPerfect gave.
        if (isMakePixelPerfect) {
            spr.MakePixelPerfect();
        }
        if (w > 0) {
            spr.width = w;
        }
        if (h > 0) {
            spr.height = h;
        }
    }

    /// <summary>
    /// 设置UISprite的图片
    /// </summary>
    public static void SetUISpriteByNum(UISprite spr, string num, bool isMakePixelPerfect = true, int w = 0, int h = 0)
    {
        // spr is not checked here; SetUISprite returns early when it is null. The remap runs
        // before the search, so prop_51 under Traditional Chinese matches the entry numbered
        // prop_51_2.
        if ( string.IsNullOrEmpty(num)) {
            return;
        }
        if (confDataArr_Spe.ContainsKey(num)) {
            num = confDataArr_Spe[num][(int)BY_CenterServerManage.languageType];
        }
        // The first entry with a matching num wins. If no entry matches, the sprite is left
        // untouched.
        for (int i = 0; i < confDataArr_PicLib.Count; i++)
        {
            ConfInfo_PicLib info = confDataArr_PicLib[i];
            if (info.num.Equals(num))
            {
                SetUISprite(spr, info, isMakePixelPerfect, w, h);
                break;
            }
        }
    }

    /// <summary>
    /// 设置UISprite的图片
    /// </summary>
    public static void SetUISpriteByName(UISprite spr, string name, bool isMakePixelPerfect = true, int w = 0, int h = 0, GameObject go_Parent = null)
    {
        string log_Replace = string.Empty;
        // An empty name leaves the sprite as it is. The case is logged only when go_Parent is
        // given, and spr.name is read for that log, so spr must be non-null then.
        if (string.IsNullOrEmpty(name)) {
            if (go_Parent != null) {
                log_Replace = spr.name + " 老的图片名=null";
                Tools.writeLog(GameSet.resFullPath, fileName_Log, TAG + log_Replace, true);
            }
            return;
        }
        if (confDataArr_Spe.ContainsKey(name)) {
            name = confDataArr_Spe[name][(int)BY_CenterServerManage.languageType];
        }
        for (int i = 0; i < confDataArr_PicLib.Count; i++)
        {
            ConfInfo_PicLib info = confDataArr_PicLib[i];
            // Matches on the picture name column, not on the number.
            if (info.name.Equals(name))
            {
                SetUISprite(spr, info, isMakePixelPerfect, w, h, go_Parent);
                break;
            }
        }
    }

    /// <summary>
    /// In this method go_Parent only switches logging on; it has no effect on which atlas or sprite
    /// is set.
    /// </summary>
    private static void SetUISprite(UISprite spr, ConfInfo_PicLib confInfo, bool isMakePixelPerfect = true, int w = 0, int h = 0, GameObject go_Parent = null)
    {
        if (spr == null || confInfo == null) {
            return;
        }

        // The old atlas and sprite name are kept so the unchanged-replacement check further down
        // can compare against them.
        UIAtlas old_atlas = spr.atlas;
        string old_spriteName = spr.spriteName;
        string log_Replace = string.Empty;
        if (old_atlas == null && go_Parent != null) {
            log_Replace = spr.name + " 老的图集=null";
            Tools.writeLog(GameSet.resFullPath, fileName_Log, TAG + log_Replace, true);
        }        

        string replaceAtlasPath = confInfo.uiAtlasNameArr_MultipleLanguages[(int)BY_CenterServerManage.languageType];
        // The atlas path for the current language is loaded from Resources, and the result is
        // assigned to spr.atlas even when it is null.
        UIAtlas replace_atlas = Resources.Load(replaceAtlasPath, typeof(UIAtlas)) as UIAtlas;
        if (replace_atlas == null && go_Parent != null) {
            log_Replace = spr.name + " 新的图集=null，图集名=" + replaceAtlasPath;
            Tools.writeLog(GameSet.resFullPath, fileName_Log, TAG + log_Replace, true);
        }
        spr.atlas = replace_atlas;

        spr.spriteName = confInfo.name;
        // Rotation is applied only when the column gave at least three values, used as Euler x, y
        // and z; otherwise the current rotation stays.
        if (confInfo.rotArr != null && confInfo.rotArr.Length > 2) {
            spr.transform.localRotation = Quaternion.Euler(new Vector3(confInfo.rotArr[0], confInfo.rotArr[1], confInfo.rotArr[2]));
        }

        // Logs a replacement that left both the atlas and the sprite name as they were.
        if (replace_atlas == old_atlas && old_spriteName.Equals(confInfo.name) && go_Parent != null) {
            log_Replace = spr.name + " 替换前后都是一样的";
            Tools.writeLog(GameSet.resFullPath, fileName_Log, TAG + log_Replace, true);
        }

        if (isMakePixelPerfect) {
            spr.MakePixelPerfect();
        }
        if (w > 0) {
            spr.width = w;
        }
        if (h > 0) {
            spr.height = h;
        }
    }

    /// <summary>
    /// 设置UITexture的图片
    /// </summary>
    public static void SetUITextureByNum(UITexture tex, string num, bool isMakePixelPerfect = true, int w = 0, int h = 0)
    {
        if (string.IsNullOrEmpty(num)) {
            return;
        }
        // The texture setters skip the prop_51 remap and match the number exactly as given.
        for (int i = 0; i < confDataArr_PicLib.Count; i++)
        {
            ConfInfo_PicLib info = confDataArr_PicLib[i];
            if (info.num.Equals(num))
            {
                SetUITexture(tex, info, isMakePixelPerfect, w, h);
                break;
            }
        }
    }

    /// <summary>
    /// 设置UITexture的图片
    /// </summary>
    public static void SetUITextureByName(UITexture tex, string name, bool isMakePixelPerfect = true, int w = 0, int h = 0, GameObject go_Parent = null)
    {
        string log_Replace = string.Empty;
        if (string.IsNullOrEmpty(name)) {
            if (go_Parent != null) {
                log_Replace = tex.name + " 老的图片名=null";
                Tools.writeLog(GameSet.resFullPath, fileName_Log, TAG + log_Replace, true);
            }
            return;
        }
        for (int i = 0; i < confDataArr_PicLib.Count; i++)
        {
            ConfInfo_PicLib info = confDataArr_PicLib[i];
            if (info.name.Equals(name))
            {
                SetUITexture(tex, info, isMakePixelPerfect, w, h, go_Parent);
                break;
            }
        }
    }

    /// <summary>
    /// Here the language column names a Resources folder, and the texture path is that folder, "/"
    /// and the picture name; folder tex/cn with name bg_1, for example, loads tex/cn/bg_1.
    /// </summary>
    private static void SetUITexture(UITexture tex, ConfInfo_PicLib confInfo, bool isMakePixelPerfect = true, int w = 0, int h = 0, GameObject go_Parent = null)
    {
        if (tex == null || confInfo == null) {
            return;
        }

        string resPath = confInfo.uiAtlasNameArr_MultipleLanguages[(int)BY_CenterServerManage.languageType];
        Texture texture = Resources.Load(resPath + "/" + confInfo.name, typeof(Texture)) as Texture;
        string log_Replace = string.Empty;
        // A missing texture is logged whether or not go_Parent is given, and the current texture
        // stays. Rotation and size below are still applied.
        if (texture == null) {
            log_Replace = tex.name + " 这个路径下没有图:" + resPath;
            Tools.writeLog(GameSet.resFullPath, fileName_Log, TAG + log_Replace, true);
        }else {
            tex.mainTexture = texture;
        }
        if (confInfo.rotArr != null && confInfo.rotArr.Length > 2) {
            tex.transform.localRotation = Quaternion.Euler(new Vector3(confInfo.rotArr[0], confInfo.rotArr[1], confInfo.rotArr[2]));
        }

        if (isMakePixelPerfect) {
            tex.MakePixelPerfect();
        }
        if (w > 0) {
            tex.width = w;
        }
        if (h > 0) {
            tex.height = h;
        }
    }

    /// <summary>
    /// 根据编号来获取这个Texture
    /// </summary>
    public static Texture GetUITextureByNum(string num)
    {
        // Builds the path the same way as SetUITexture. Returns null for an empty number, for no
        // match, or when the load fails.
        if (string.IsNullOrEmpty(num)) {
            return null;
        }
        for (int i = 0; i < confDataArr_PicLib.Count; i++)
        {
            ConfInfo_PicLib confInfo = confDataArr_PicLib[i];
            if (confInfo.num.Equals(num))
            {
                string resPath = confInfo.uiAtlasNameArr_MultipleLanguages[(int)BY_CenterServerManage.languageType];
                Texture texture = Resources.Load(resPath + "/" + confInfo.name, typeof(Texture)) as Texture;
                return texture;
            }
        }
        return null;
    }

    /// <summary>
    /// For the first entry with this file name, appends ?key= and its MD5 value: res/a.png with
    /// value m becomes res/a.png?key=m. An empty file name or no entry returns url unchanged.
    /// </summary>
    public static string AddDownloadResMd5Key(string url, string fileName)
    {
        if (string.IsNullOrEmpty(fileName)) {
            return url;
        }
        for (int i = 0; i < confDataArr_DownloadResMd5.Count; i++)
        {
            ConfInfo_DownloadResMd5 confInfo = confDataArr_DownloadResMd5[i];
            if (confInfo.fileName.Equals(fileName)) {
                return url = url + "?key=" + confInfo.fileMd5;
            }
        }
        return url;
    }

    /// <summary>
    /// 加载游戏配置txt
    /// </summary>
    public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
    {
        // Both duplicate lists are created together on the first load and cleared on later ones,
        // so the checks cover only the file being read.
        if (numArr_PicLib == null) {
            numArr_PicLib = new List<string>();
            nameArr_PicLib = new List<string>();
        }else {
            numArr_PicLib.Clear();
            nameArr_PicLib.Clear();
        }

        string buffer = string.Empty;
		buffer = File.ReadAllText(Application.dataPath+"/Games_Resource"+"/BY/Common/config/lib_Pic.xml");  
        m_pConfReader.LoadStr(buffer);

        int nMaxRecord = 2000; ///< 最大只能读取2000条记录
        int i = 0;
        // Reads index_1 through index_2000 and skips gaps instead of stopping at them.
        while (i < nMaxRecord)
        {
            ++i;
            string buf = m_pConfReader.GetString("info", string.Format("index_{0}", i), string.Empty);
			if (string.IsNullOrEmpty(buf)) {
				continue;
			}
			List<string> list_Info = Tools.SplitToStrArr(buf, '\t');
			if (list_Info == null) {
				continue;
			}
			ConfInfo_PicLib confInfo = new ConfInfo_PicLib();
			confInfo.Init(list_Info);
			m_ConfGameData.confDataArr_PicLib.Add(confInfo);
        }
    }
    
    public static void LoadConfig_Md5(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
    {
        string path = Application.dataPath+"/Games_Resource"+"/BY/Common/config/DownloadResMd5Cof.xml";
        // When the file is absent, nothing is added and the method returns quietly.
        if (!File.Exists(path)) {
            return;
        }
        
        string buffer = string.Empty;
		buffer = File.ReadAllText(path);  
        m_pConfReader.LoadStr(buffer);
        
        // Reads at most index_1 to index_200. File names are not checked for duplicates.
        int nMaxRecord = 200; ///< 最大只能读取200条记录
        int i = 0;
        while (i < nMaxRecord)
        {
            ++i;
            string buf = m_pConfReader.GetString("info", string.Format("index_{0}", i), string.Empty);
			if (string.IsNullOrEmpty(buf)) {
				continue;
			}
			List<string> list_Info = Tools.SplitToStrArr(buf, '\t');
			if (list_Info == null) {
				continue;
			}
			ConfInfo_DownloadResMd5 confInfo = new ConfInfo_DownloadResMd5();
			confInfo.Init(list_Info);
			m_ConfGameData.confDataArr_DownloadResMd5.Add(confInfo);
        }
    }
}

[Serializable]
public class ConfInfo_PicLib
{
    public string num; //编号     数值类型: string
    public string name; //图片名称     数值类型: string
    public float[] rotArr; //旋转角度     数值类型: float[]
    public string[] uiAtlasNameArr_MultipleLanguages; //普通图集地址 UI地址     数值类型: string[]
    
    public ConfInfo_PicLib(){
        
    }
    
    /// <summary>
    /// Columns: 0 is the number, 1 the picture name, 2 the rotation as comma-separated floats, and
    /// from column 3 one atlas path or texture folder per language, where "0" is stored as an empty
    /// string.
    /// </summary>
    public void Init (List<string> list_Info){
        if (list_Info == null || list_Info.Count <= 0) return;
        
        num = list_Info[0]; //编号重名检查
        // A repeated number or name is logged but still loaded. The lookups return the first
        // match, so later duplicates are never found.
        if (!PicLib.numArr_PicLib.Contains(num)) {
            PicLib.numArr_PicLib.Add(num);
        }else {
            Debug.LogError("PicLib 图片库编号重名，num="+num);
        }
        name = list_Info[1]; //图片名称重名检查
        if (!PicLib.nameArr_PicLib.Contains(name)) {
            PicLib.nameArr_PicLib.Add(name);
        }else {
            Debug.LogError("PicLib 图片库名称重名，name="+name);
        }
        
        rotArr = Tools.splitStrToFloatArr(list_Info[2], ",", true);
        
        int nStartType = 3;
        uiAtlasNameArr_MultipleLanguages = new string[BY_CenterServerManage.languageTypeCount];
        for (int i = 0; i < BY_CenterServerManage.languageTypeCount; i++) {
            uiAtlasNameArr_MultipleLanguages[i] = list_Info[nStartType + i].Equals("0") ? string.Empty : (list_Info[nStartType + i]);
        }
    }
}

/// <summary>
/// 下载的文件MD5检查
/// </summary>
[Serializable]
public class ConfInfo_DownloadResMd5 {
    public string fileName;
    public string fileMd5;
    public ConfInfo_DownloadResMd5 () {

    }

    /// <summary>
    /// Column 0 is the file name that AddDownloadResMd5Key matches; column 1 is the value appended
    /// after ?key=.
    /// </summary>
    public void Init(List<string> list_Info) {
        if (list_Info == null || list_Info.Count <= 0) return;
        
        fileName = list_Info[0];
        fileMd5 = list_Info[1];
    }
}
