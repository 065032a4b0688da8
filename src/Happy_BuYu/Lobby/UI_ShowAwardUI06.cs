/*
 * Shows a fixed hint panel with a library background and text, and ignores clicks for its first
 * second. LoadUI opens UI "205" and hides it at once through self. ShowUI fills and shows the
 * panel only when objEx is null, and SetOnClick enables clicks after 1 s. OnClick hands over to an
 * active UI_NewTask or simply hides.
 */
using UnityEngine;
using System;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYus.Util;

namespace Happy_BuYu.Lobby
{
	public class UI_ShowAwardUI06 : BY_BasePanel
	{

		private const string TAG = "UI_ShowAwardUI06 ";
		//UI引用
		public static UI_ShowAwardUI06 self ;
	
		public UIButton gain_btn;
		public UISprite spr_bg;
		public UILabel lab_info;
		private GameObject collision;
	

		/// <summary>
		/// 加载UI
		/// </summary>
		public static void LoadUI()
		{
			// self is used right after OpenUI, so it must be set by then.
			GlobalVO.UIManager.OpenUI ("205", 1);
			self.gameObject.SetActive (false);
		}
	
		/// <summary>
		/// awake this instance.
		/// </summary>
		public override void Awake ()
		{
			self = this;
			base.Awake ();

		}
		/// <summary>
		/// hide this instance.
		/// </summary>
		public override void HideUI ()    //隐藏UI
		{          
			base.HideUI ();

			gameObject.SetActive (false);
		}
		/// <summary>
		/// destroy UI.
		/// </summary>
		public override void DestroyUI ()   //销毁UI
		{          
			base.DestroyUI ();
			self = null;
		}

		bool isOnClick = false ;
		/// <summary>
		/// view show.
		/// </summary>
		public override void ShowUI (System.Object objEx)
		{	
			base.ShowUI (objEx);
			// Any non-null param returns before anything is found or shown.
			if(objEx != null)
				return;
			
			collision = transform.FindChild ("collision").gameObject;
			AddClick (collision);
			
			GameTools.SetPicUISprite(spr_bg,"by_xsrw_jszjf",true);
			lab_info.text = TextLib.GetText("alert_590");
			
			LabReadMoreFormLib();

			// Reset on each show and set again by SetOnClick after 1 s; taps before then are
			// dropped.
			isOnClick = false ;
			
			gameObject.SetActive (true);
			PlayUIOpenVClose (0);

			Invoke ("SetOnClick", 1f);
		}

		void SetOnClick()
		{
			isOnClick = true ;
		}

		/// <summary>
		/// 点击事件的派发处理
		/// </summary>
		protected override void OnClick (GameObject go)
		{
			if(go == gain_btn.gameObject || go ==collision)
			{
				if(isOnClick == false)return; 
				
				// An active new-task panel is moved on to its next task after this panel hides;
				// otherwise the panel just hides.
				if(UI_NewTask.self!=null && UI_NewTask.self.gameObject.activeSelf)
				{
					gameObject.SetActive(false);
					UI_NewTask.self.EnterIntoNextTask(true);
					return;
				}

				gameObject.SetActive(false);
			}
		}
		#region 多语言适配
		void LabReadMoreFormLib()
		{
			if(!isReadFromLib)return;
			GameTools.SetPicUISprite(spr_qhlb_libpic,"by_gxnhd",true);
			lab_gain_libpub.text = TextLib.GetText ("button_text_001");
		}
		public UISprite spr_qhlb_libpic;
		public UILabel lab_gain_libpub;
		#endregion
	}
}
