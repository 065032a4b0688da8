/*
 * Loads the music and sound-effect table from lib_Music.xml into ConfInfo_MusicLib entries and
 * looks entries up by number. LoadConfig fills the list inside a BY_ConfGameData and resets
 * numArr_MusicLib so Init can report repeated numbers. ParseConf then makes the static list refer
 * to that same list, and GetMusicConfInfo searches it. Until ParseConf runs, lookups see an empty
 * list and return null.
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
using PokerCommon.Music;

public class MusicLib
{
	public const string TAG = "MusicLib ";

	/// <summary>
	/// LoadConfig creates or clears this list, and ConfInfo_MusicLib.Init needs it, so LoadConfig
	/// must run before any Init.
	/// </summary>
	public static List<string> numArr_MusicLib; //为了做编号重名的检查

	public MusicLib ()
	{

	}

	private static List<ConfInfo_MusicLib> confDataArr_MusicLib = new List<ConfInfo_MusicLib>();

	public static bool ParseConf(BY_ConfGameData data){
		confDataArr_MusicLib = data.confDataArr_MusicLib;
		return true;
	}
	
	/// <summary>
	/// A linear scan that returns the first entry with a matching num. A repeated number still
	/// loads, but only its first entry can be found here.
	/// </summary>
	public static ConfInfo_MusicLib GetMusicConfInfo(string num){
		if (string.IsNullOrEmpty(num)) {
			return null;
		}
		for (int i = 0; i < confDataArr_MusicLib.Count; i++) {
			ConfInfo_MusicLib info = confDataArr_MusicLib[i];
			if (info.num.Equals(num)) {
				return info;
			}
		}
		return null;
	}
	
	public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
	{
		if (numArr_MusicLib == null) {
			numArr_MusicLib = new List<string>();
		}else {
			numArr_MusicLib.Clear();
		}
		
		string buffer = string.Empty;
		buffer = File.ReadAllText(Application.dataPath+"/Games_Resource"+"/BY/Common/config/lib_Music.xml");  
		m_pConfReader.LoadStr(buffer);

		int nMaxRecord = 2000; ///< 最大只能读取2000条记录
		int i = 0;
		// Because i is raised before it is used, keys index_1 to index_2000 are read. Empty keys
		// are skipped, so gaps in the numbering do not end the loop.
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
			ConfInfo_MusicLib confInfo = new ConfInfo_MusicLib();
			confInfo.Init(list_Info);
			m_ConfGameData.confDataArr_MusicLib.Add(confInfo);
		}
	}
}

[Serializable]
public class ConfInfo_MusicLib
{
    public string num; //编号     数值类型: string
    public MusicManage.AudioSourceType audioSourceType; //音效源类型    数值类型: byte
    public string[] musicArr_MultipleLanguages; //音乐名     数值类型: string[]
    
    public ConfInfo_MusicLib(){
        
    }
    
    /// <summary>
    /// Column 0 holds the number and column 1 the audio source type as a byte. One name per
    /// language follows from column 2, and "0" becomes an empty string; with three languages, for
    /// example, columns 2 to 4 are read.
    /// </summary>
    public void Init (List<string> list_Info){
        if (list_Info == null || list_Info.Count <= 0) return;
        
        num = list_Info[0]; //编号重名检查
        if (!MusicLib.numArr_MusicLib.Contains(num)) {
            MusicLib.numArr_MusicLib.Add(num);
        }else {
            Debug.LogError("TextLib 音乐音效库编号重名，num=" + num);
        }
        
        audioSourceType = (MusicManage.AudioSourceType) Tools.str2byte(list_Info[1]);
        int nStartType = 2;
        musicArr_MultipleLanguages = new string[BY_CenterServerManage.languageTypeCount];
        for (int i = 0; i < BY_CenterServerManage.languageTypeCount; i++) {
            musicArr_MultipleLanguages[i] = list_Info[nStartType + i].Equals("0") ? string.Empty : (list_Info[nStartType + i]);
        }
    }
}
