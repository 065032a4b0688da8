/*
 * Shows up to three award slots from an int[][] of {goods id, count} rows. After confirm, or after
 * a five-second timer, it flies each slot down while shrinking it and finally destroys UI "150".
 * ShowUI finds the slots, fills the valid ones, lays them out by how many were shown and starts
 * the timer. OnClick stops the timer and starts the tweens, and each HashCall runs when its slot's
 * tween ends. State shared between these steps is showCount and three parallel arrays indexed by
 * slot: arrSingleGoods, goods_sprArr and goods_num_labArr.
 */
using UnityEngine;
using System.Collections;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYus.Util;

namespace Happy_BuYu.Lobby
{
	public class UI_ShowAwardUI02 : BY_BasePanel
	{
		private const string TAG = "UI_ShowAwardUI02 ";
		/// <summary>
		/// Sizes the three slot arrays and bounds the fly-out loop in OnClick; it is static so the
		/// field initializers below can use it.
		/// </summary>
		static int m_iAwardTypeNum = 3; 
		public static UI_ShowAwardUI02 self ;

		public UIButton confirm_btn;


		public UISprite goods0_spr;
		public UILabel goods_num0_lab;

		//奖励2
		public UISprite goods1_spr;
		public UILabel goods_num1_lab;

		//奖励3
		public UISprite goods2_spr;
		public UILabel goods_num2_lab;

		/// <summary>
		/// Filled on each ShowUI with the slot objects under LbFirstPackage; index i here matches
		/// goods_sprArr and goods_num_labArr.
		/// </summary>
		UnityEngine.GameObject[] arrSingleGoods = new UnityEngine.GameObject[m_iAwardTypeNum];
		UnityEngine.GameObject singleGoods0;
		UnityEngine.GameObject singleGoods1;
		UnityEngine.GameObject singleGoods2;

		UISprite[] goods_sprArr = new UISprite[m_iAwardTypeNum];
		UILabel[] goods_num_labArr = new UILabel[m_iAwardTypeNum];

		GameObject popup;
		GameObject QHLB;

		public UISprite mask;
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
			self = null;
		}

		/// <summary>
		/// Number of slots made visible by the last ShowUI; HashCall0 and HashCall1 compare against
		/// it to decide whether they are the last callback.
		/// </summary>
		int showCount;
		/// <summary>
		/// view show时触发
		/// </summary>
		public override void ShowUI (System.Object objEx)
		{
			base.ShowUI (objEx);
			LabReadMoreFormLib();
			gameObject.SetActive (true);

			// Records code 40 for the current user on every show; confirming records 60.
			BY_GameRecord.getInstance ().SendRecord (GlobalVO.BY_GlobalData.m_iUserId, 40);
			singleGoods0 = transform.FindChild ("LbFirstPackage/singleGoods0").gameObject;
			singleGoods1 = transform.FindChild ("LbFirstPackage/singleGoods1").gameObject;
			singleGoods2 = transform.FindChild ("LbFirstPackage/singleGoods2").gameObject;
			// Every slot starts hidden, so a slot filled by an earlier show stays hidden unless
			// this award list fills it again.
			singleGoods0.SetActive (false);
			singleGoods1.SetActive (false);
			singleGoods2.SetActive (false);

			arrSingleGoods [0] = singleGoods0;
			arrSingleGoods [1] = singleGoods1;
			arrSingleGoods [2] = singleGoods2;

			popup = transform.FindChild ("LbFirstPackage/popup").gameObject;
			QHLB = transform.FindChild ("LbFirstPackage/QHLB").gameObject;

			goods_sprArr [0] = goods0_spr;
			goods_sprArr [1] = goods1_spr;
			goods_sprArr [2] = goods2_spr;
			
			goods_num_labArr [0] = goods_num0_lab;
			goods_num_labArr [1] = goods_num1_lab;
			goods_num_labArr [2] = goods_num2_lab;
			showCount = 0;
			if(null != objEx)
			{
				// Each row is {goods id, count}, and a negative id leaves that slot hidden. For
				// {{3,100},{-1,0},{5,2}}, slots 0 and 2 are shown and showCount is 2.
				int[][] awardArr = (int[][]) objEx;
				if(null != awardArr)
				{
					for(int i = 0; i < awardArr.Length; i++)
					{
						if(awardArr[i][0] >= 0)
						{
							arrSingleGoods[i].SetActive(true);
							GameTools.SetGoodsIconUISprite(goods_sprArr[i], awardArr[i][0]);
							goods_num_labArr[i].text = awardArr[i][1].ToString();	
							showCount++;
						}
					}
				}
			}
			// Only slots 0 and 1 are moved: one item sits at x 0, two sit at x -90 and 90, and
			// with three the prefab positions are kept.
			if(showCount == 1)
			{
				arrSingleGoods[0].transform.localPosition = new UnityEngine.Vector3(0, 24 , 0);
			}else if(showCount == 2)
			{
				arrSingleGoods[0].transform.localPosition = new UnityEngine.Vector3(-90, 24 , 0);
				arrSingleGoods[1].transform.localPosition = new UnityEngine.Vector3(90, 24 , 0);
			}



			// Confirms by itself after 5 s unless OnClick cancels this first.
			Invoke ("ClickConfirm", 5f);

			// Closes UI "149" as soon as this panel is shown.
			GlobalVO.UIManager.DestroyUI ("149");
		}
	
		protected override void OnClick (UnityEngine.GameObject go)
		{
			CPrint.printString (TAG + "OnClick() go=" + go.name);
			// Both a real click and the timed ClickConfirm land here; CancelInvoke keeps a manual
			// click from being followed by a second timed run.
			if (go == confirm_btn.gameObject) { 
				CancelInvoke("ClickConfirm"); 

				BY_GameRecord.getInstance().SendRecord(GlobalVO.BY_GlobalData.m_iUserId, 60);
				popup.SetActive(false);
				QHLB.SetActive(false);

				Vector3 temp = Vector3.zero;
				
				Hashtable ht = null;

				// Offsets are divided by the parent's local scale; with a parent scale of 0.5 the
				// target becomes x 148, y -640.
				float newPosY = -320 / transform.parent.localScale.y;
				for(int i = 0; i < m_iAwardTypeNum; i++)
				{
					ht = new Hashtable();
					temp = new Vector3(74/transform.parent.localScale.x, newPosY, 0);
					ht.Add ("position", temp);
					ht.Add ("time", 0.6f);
					ht.Add ("islocal", true);
					//弹出
					ht.Add("delay", 0.5f + i * 0.2f);
					ht.Add ("easetype", iTween.EaseType.linear);
					iTween.MoveTo (arrSingleGoods[i], ht);

					ht = new Hashtable();
					// Shrinks to a quarter over the same 0.6 s and delay, so scale and move end
					// together.
					ht.Add ("scale", Vector3.one/4);
					ht.Add ("time", 0.6f);
					ht.Add("delay", 0.5f + i * 0.2f);
					ht.Add ("easetype", iTween.EaseType.linear);
					ht.Add("myoncomplete", this);
					iTween.ScaleTo (arrSingleGoods[i], ht);

					// Each HashCall fires at its tween's end (1.1, 1.3 and 1.5 s); the name is
					// built from i, so i must stay within 0..2.
					Invoke("HashCall" + i, 1.1f + i * 0.2f);
				}
			}
		}
		void ClickConfirm()
		{
			OnClick(confirm_btn.gameObject);
		}

		/// <summary>
		/// Hides slot 0 and pulses the bag button; when only one slot was shown this is the last
		/// step and it destroys "150".
		/// </summary>
		void HashCall0()
		{
			arrSingleGoods[0].SetActive(false);
			UI_Lb_Bottom.self.PlayBagBtnScale();
			if(showCount == 1)
				{
				GlobalVO.UIManager.DestroyUI ("150");
			}

		}
		void HashCall1()
		{
			arrSingleGoods[1].SetActive(false);
			UI_Lb_Bottom.self.PlayBagBtnScale();
			if(showCount == 2)
				{
				GlobalVO.UIManager.DestroyUI ("150");
			}

		}
		/// <summary>
		/// Always destroys "150", which ends the sequence when three slots were shown.
		/// </summary>
		void HashCall2()
		{
			UI_Lb_Bottom.self.PlayBagBtnScale();
			GlobalVO.UIManager.DestroyUI ("150");

		}

		#region 多语言适配
		/// <summary>
		/// Runs only when isReadFromLib is set and swaps in the library picture and the confirm
		/// text.
		/// </summary>
		void LabReadMoreFormLib()
		{
			if(!isReadFromLib)return;
			GameTools.SetPicUISprite(spr_qhlb_libpic,"by_gxnhd",true);
			confirm_lab.text = TextLib.GetText ("button_text_001");
		}
		public UISprite spr_qhlb_libpic;
		public UILabel confirm_lab;
		#endregion
	}
}
