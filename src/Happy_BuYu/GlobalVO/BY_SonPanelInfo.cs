/*
 * Describes a child UI panel by root path, anchor name, resource path, name and an optional
 * UIInfo.
 */
using UnityEngine;

namespace Happy_BuYu.GlobalVO
{
	public class BY_SonPanelInfo  {

		
		public UIInfo uIInfo;

		public string m_anchorName = string.Empty;
		public string m_path = string.Empty;
		public string m_name = string.Empty;
		public string m_uiRootPath = string.Empty;

		public BY_SonPanelInfo(string uiRootPath, string anchorName, string path, string name = "", UIInfo uiInfo = null){
			m_anchorName = anchorName;
			m_path = path;
			m_name = name;
			m_uiRootPath = uiRootPath;


			
			// An empty name defaults to the last path segment, so UI/Panels/Shop gives Shop; a
			// path without a slash is used whole.
			if(string.IsNullOrEmpty(name)){
				m_name = path.Substring( path.LastIndexOf("/") + 1);
			}

			uIInfo = uiInfo;
		}
	}
}
