/*
 * Shows a count for a single reward and, when the gain button or the collision child is clicked,
 * passes control to the next panel. ShowUI takes the count as an int in objEx, finds its labels
 * under Item_clone/tf_count and writes the count. OnClick prefers an active UI_NewTask, then an
 * active UI_EverydayLoginGift, and otherwise asks LoginGameOpenUI for the next UI.
 */
using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
	public class UI_ShowAwardUI03 : BY_BasePanel
	{
		private const string TAG = "UI_ShowAwardUI03 ";
		/// <summary>
		/// 静态UI面板对象引用
		/// </summary>
		public static UI_ShowAwardUI03 self ;

		public UIButton gain_btn;
		private GameObject collision;
		/// <summary>
		/// ui元素
		/// </summary>
		public UILabel lab_1;
		public UILabel lab_2;
		public UILabel lab_count;
		public UISprite spr_icon;
		public UISprite Item_icon_spr;
		/// <summary>
		/// Keeps the last count given; a ShowUI with a null param shows the previous value again.
		/// </summary>
		private int count = 0;
		public override void Awake ()
		{
			self = this;
			base.Awake ();
		}

		public override void HideUI ()    //隐藏UI
		{          
			base.HideUI ();
			gameObject.SetActive (false);
		}

		public override void DestroyUI ()   //销毁UI
		{          
			base.DestroyUI ();
			
			self=null;
		}

		/// <summary>
		/// 显示UI
		/// </summary>
		/// <param name="objEx">Object ex.</param>
		public override void ShowUI (System.Object objEx)
		{	
			base.ShowUI (objEx);
			
			collision = transform.FindChild ("collision").gameObject;
			// The collision child is registered so a tap on it is handled like the gain button.
			AddClick (collision);
			
			LabReadMoreFormLib();
			if (objEx != null)
			{
				count = (int) objEx;
			}

			// These lookups replace the inspector references on every show, so the child paths
			// must stay as written.
			lab_1 = transform.FindChild ("Item_clone/tf_count/lab_1").GetComponent<UILabel>();
		 	lab_2 = transform.FindChild ("Item_clone/tf_count/lab_2").GetComponent<UILabel>();
			lab_count = transform.FindChild ("Item_clone/tf_count/lab_count").GetComponent<UILabel>();
	        spr_icon = transform.FindChild ("Item_clone/tf_count/spr_icon").GetComponent<UISprite>();


			lab_count.text = count.ToString ();

			gameObject.SetActive (true);
			PlayUIOpenVClose (0);

		}

		/// <summary>
		/// 点击事件的派发处理
		/// </summary>
		/// <param name="go">Go.</param>
		protected override void OnClick (GameObject go)
		{
			if(go == gain_btn.gameObject || go ==collision)
			{
				// Checked before the login gift, so an active new-task panel takes precedence;
				// each branch hides this panel and returns, so only one follow-up runs.
				if(UI_NewTask.self != null && UI_NewTask.self.gameObject.activeSelf)
				{
					gameObject.SetActive(false);
					UI_NewTask.self.EnterIntoNextTask(true);
					return;
				}
				// Reached only without an active new-task panel; it shows the top award and plays
				// the login award animation.
				if(UI_EverydayLoginGift.self != null && UI_EverydayLoginGift.self.gameObject.activeSelf)
				{
					gameObject.SetActive(false);
					UI_EverydayLoginGift.self.ShowTopAward();
					UI_EverydayLoginGift.self.PlayLoginAwardAnim();
					return;
				}
				// With neither panel active, the next UI in the login opening order is opened.
				GlobalVO.LoginGameOpenUI.OpenSortUI();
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
