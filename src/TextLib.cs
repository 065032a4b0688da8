/*
 * Loads localized strings from lib_Text.xml and returns the one for the current language by key.
 * LoadConfig fills a BY_ConfGameData list and resets numArr_TextLib for the duplicate checks in
 * ConfInfo_TextLib.Init. ParseConf then makes the static list refer to that list. GetText searches
 * it linearly, and its params overload formats the result through Tools.FormatStr.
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

public class TextLib
{
	public const string TAG = "TextLib ";

	public static List<string> numArr_TextLib; //为了做编号重名的检查
	
	public TextLib ()
	{

	}
	
	private static List<ConfInfo_TextLib> confDataArr_TextLib = new List<ConfInfo_TextLib>();

	public static bool ParseConf(BY_ConfGameData data){
		confDataArr_TextLib = data.confDataArr_TextLib;
		return true;
	}

	/// <summary>
	/// A null or empty key gives an empty string. An unknown key is returned as it is, so
	/// GetText("button_text_010") shows button_text_010 until that row is loaded. A cell written as
	/// "0" gives an empty string.
	/// </summary>
	public static string GetText(string num){
		if (string.IsNullOrEmpty(num)) {
			return string.Empty;
		}
		for (int i = 0; i < confDataArr_TextLib.Count; i++) {
			ConfInfo_TextLib info = confDataArr_TextLib[i];
			if (info.num.Equals(num))
			{
				return info.textArr_MultipleLanguages[(int)BY_CenterServerManage.languageType];
			}
		}
		return num;
	}
	
	/// <summary>
	/// A call with no extra arguments binds to the single-parameter overload, not to this one.
	/// Empty content is returned without formatting.
	/// </summary>
	public static string GetText(string num, params object[] args)
	{
		string content = GetText(num);
		if (string.IsNullOrEmpty(content)) {
			return content;
		}
		return Tools.FormatStr(content, args);
	}

	public static void LoadConfig(ConfFileReader m_pConfReader, BY_ConfGameData m_ConfGameData)
	{
		if (numArr_TextLib == null) {
			numArr_TextLib = new List<string>();
		}else {
			numArr_TextLib.Clear();
		}

		string buffer = string.Empty;
		buffer = File.ReadAllText(Application.dataPath+"/Games_Resource"+"/BY/Common/config/lib_Text.xml");  
		m_pConfReader.LoadStr(buffer);

		int nMaxRecord = 2000; ///< 最大只能读取2000条记录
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
			ConfInfo_TextLib confInfo = new ConfInfo_TextLib();
			confInfo.Init(list_Info);
			m_ConfGameData.confDataArr_TextLib.Add(confInfo);
		}
	}
}

[Serializable]
public class ConfInfo_TextLib
{
	public string num; //编号     数值类型: string
	public string[] textArr_MultipleLanguages; //文字内容     数值类型: string[]
	
	public ConfInfo_TextLib(){
		
	}
	
	/// <summary>
	/// Column 0 is the key, followed by one string per language from column 1, so each row needs at
	/// least 1 + languageTypeCount columns. A repeated key is logged but kept, and GetText returns
	/// the first one.
	/// </summary>
	public void Init (List<string> list_Info){
		if (list_Info == null || list_Info.Count <= 0) return;
		
		num = list_Info[0]; //编号重名检查
		if (!TextLib.numArr_TextLib.Contains(num)) {
			TextLib.numArr_TextLib.Add(num);
		}else {
			Debug.LogError("TextLib 文字库编号重名，num="+num);
		}
	
		int nStartType = 1;
		textArr_MultipleLanguages = new string[BY_CenterServerManage.languageTypeCount];
		for (int i = 0; i < BY_CenterServerManage.languageTypeCount; i++) {
			textArr_MultipleLanguages[i] = list_Info[nStartType + i].Equals("0") ? string.Empty : (list_Info[nStartType + i]);
		}
	}
}
