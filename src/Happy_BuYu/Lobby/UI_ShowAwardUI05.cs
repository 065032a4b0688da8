/*
 * Shows a box-opening reward view. On the first show it loads the UI_ShowBoxAward prefab and
 * places it as a sibling of this panel. On every show it calls GameTools.AddAward_lobby for each
 * entry and plays staggered scale and burst effects. ShowUI returns early without a param or award
 * list; otherwise FindObj builds the sibling once, the panel fades in and InitAwardList fills the
 * pooled Obj_ItemArr and Obj_EffectArr. OnClick on the OK button or mask opens the follow-up
 * chosen by fromType and then hides. HideUI hides the sibling and pools and clears the list, and
 * DestroyUI destroys the sibling.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.Miner;

namespace Happy_BuYu.Lobby
{
	public class UI_ShowAwardUI05 : BY_BasePanel
	{
		private const string TAG = "UI_ShowAwardUI05 ";
		//UI引用
		public static UI_ShowAwardUI05 self ;
		public UI_ShowAwardUI05.ExParam curExParam;
		/// <summary>
		/// Texture name under Common/texture/, read only when FindObj first builds the view, so
		/// later changes do not reach an existing view.
		/// </summary>
		public static string award_icon = "chest_2";
		public enum FromType{
			FromType_GolderMiner = 0,
			FromType_CustomizeActivity,
			FromType_MinerMap
		}
		public struct ExParam{
			public int[][] arr_Award;
			public FromType fromType;
		}

		private GameObject Obj_ShowAward;
		private GameObject Obj_Clone;
		private GameObject Obj_Effect_Clone;
		public GameObject btn_Ok;
		private GameObject obj_Collision;
		
		/// <summary>
		/// Item pool; index i matches the award index and the effect in Obj_EffectArr.
		/// </summary>
		List<GameObject> Obj_ItemArr;
		List<GameObject> Obj_EffectArr;
		
		Transform award_Root;

		/// <summary>
		/// 奖励列表
		/// </summary>
		public static int[][] AwardData;

		UITexture texture_Award;
		/// <summary>
		/// 从本地库里读取语言
		/// </summary>
		public UISprite spr_obtain;
		public UILabel confirm_lab;

		bool isPlayFinish = true;
		/// <summary>
		/// awake this instance.
		/// </summary>
		public override void Awake ()
		{
			self = this;
			base.Awake ();

			Obj_ItemArr = new List<GameObject> ();
			Obj_EffectArr = new List<GameObject> ();
		}
		/// <summary>
		/// hide this instance.
		/// </summary>
		public override void HideUI ()    //隐藏UI
		{ 
			base.HideUI ();

			gameObject.SetActive (false);
			Obj_ShowAward.SetActive (false);
			// Clearing the list makes a later ShowUI with a null param return early instead of
			// replaying the old awards.
			curExParam.arr_Award = null;
			for(int i=0;Obj_ItemArr != null && i < Obj_ItemArr.Count;i++)
			{
				Obj_ItemArr[i].SetActive(false);
			}

			for(int i = 0;Obj_EffectArr != null && i < Obj_EffectArr.Count;i++)
			{
				Obj_EffectArr[i].SetActive(false);
			}
		}
		/// <summary>
		/// destroy UI.
		/// </summary>
		public override void DestroyUI ()   //销毁UI
		{          
			base.DestroyUI ();

			// Obj_ShowAward hangs under this panel's parent rather than under this panel, so it is
			// destroyed here explicitly.
			UnityEngine.Object.Destroy (Obj_ShowAward);
			Obj_ShowAward = null;
			Obj_ItemArr = null;
			Obj_EffectArr = null;
			self = null;
		}
		/// <summary>
		/// view show.
		/// </summary>
		public override void ShowUI (System.Object objEx)
		{
			base.ShowUI (objEx);
			if(objEx != null)
				curExParam = (ExParam)objEx;
			// A null objEx keeps the earlier curExParam, but HideUI clears its list, so the panel
			// is not shown again.
			if(objEx == null || curExParam.arr_Award == null)
			{
				return;
			}
			FindObj ();
			
			UIPanel iPanel = transform.GetComponent<UIPanel>();
			// Alpha is reset to 1 and the fade tween played forward on each show.
			iPanel.alpha = 1;
			TweenAlpha iTalpha = transform.GetComponent<TweenAlpha>();
			iTalpha.PlayForward();

			InitAwardList();
			
			gameObject.SetActive (true);
			Obj_ShowAward.SetActive(true);
			PlayUIOpenVClose (0);

			isPlayFinish = false;

			PokerCommon.Music.MusicManage.PlayMusicByNum("goldbag",-1);

		}

		/// <summary>
		/// 点击事件的派发
		/// </summary>
		protected override void OnClick (GameObject go)
		{
			if(go == btn_Ok || go == obj_Collision)
			{
				//先打开下一个界面
				if (curExParam.fromType == FromType.FromType_MinerMap) {
					// A miner map source opens the next entry alert, gold miner picks win or fail
					// by result type, and a custom activity only hides.
					Miner.UI_MinerMap.self.OpenNextEntryAlert();		
				} else if(curExParam.fromType == FromType.FromType_GolderMiner) {
					if(UI_MinerResult.self.resultType == UI_MinerResult.ResultType.TYPE_SUCCESS)
					{
						//打开活动胜利界面
						UI_MinerWin.ShowUI(UI_MinerMap.self.refreshCount == 2);
					}
					else if(UI_MinerResult.self.resultType == UI_MinerResult.ResultType.TYPE_TIMEOVER)
					{
						//打开活动失败界面
						UI_MinerFail.ShowUI();
					}
				}
				
				HideUI ();
			}
		}


		void InitAwardList()
		{
			if(curExParam.arr_Award != null)
			{
				for(int i = 0;i < curExParam.arr_Award.Length;i++)
				{
					Vector3 pos = Vector3.zero;
					// Centres the row with 160 spacing at y 24; two entries give x -80 and 80.
					// Unlike UI_ShowAwardUI04, every entry is shown with no id check.
					pos.x = -80*(curExParam.arr_Award.Length - 1) + 160 * i;
					pos.y = 24 ;
                    // Runs for each entry on every show, before the item is laid out.
                    GameTools.AddAward_lobby(curExParam.arr_Award[i][0],curExParam.arr_Award[i][1], 1);
					if(i < Obj_ItemArr.Count)
					{
						SetItemObj(Obj_ItemArr[i],curExParam.arr_Award[i],pos,i);
						// Obj_EffectArr grows only when the effect clone is non-null, so it can be
						// shorter than Obj_ItemArr; these checks cover that.
						if(i < Obj_EffectArr.Count && Obj_EffectArr[i] != null && Obj_EffectArr[i].transform != null)
						{
							Obj_EffectArr[i].transform.localPosition = pos;
							Delay delay = Obj_EffectArr[i].GetComponent<Delay>();
							// Bursts start 0.1 s after their item: item 2 scales in at 0.7 s and
							// its burst starts at 0.8 s.
							delay.delayTime = 0.5f + i * 0.15f;
							Obj_EffectArr[i].SetActive(true);
						}
					}
					else
					{
						GameObject newItem = Sdk.Tools.Instantiate(Obj_Clone,award_Root,pos,Vector3.one);
						Obj_ItemArr.Add(newItem);		
						SetItemObj(newItem,curExParam.arr_Award[i],pos,i);
						
						newItem = Sdk.Tools.Instantiate(Obj_Effect_Clone,award_Root,pos,Vector3.one);
						if(newItem != null)
						{
							Delay delay = newItem.GetComponent<Delay>();
							delay.delayTime = 0.5f + i * 0.15f;
							Obj_EffectArr.Add(newItem);
						}
					}
				}
			}
		}
		void playMusic()
		{
			PokerCommon.Music.MusicManage.PlayMusicByNum("goldbag1",-1);
		}
		void SetItemObj(GameObject ItemObj,int[] propInfo,Vector3 pos,int index)
		{
			if(ItemObj == null || propInfo == null)return;
			//设置延时
			var delay = ItemObj.GetComponent<Delay>();
			delay.delayTime = 0.4f + index * 0.15f;
			//缩放动画
			ItemObj.transform.localScale  = Vector3.one*0.001f;
			TweenScale tweens = ItemObj.GetComponent<TweenScale>();
			tweens.duration = 0.8f;
			tweens.delay = 0.4f + index * 0.15f;
			tweens.PlayForward();
			Transform eff_kuang = ItemObj.transform.FindChild("eff_kuang");
			eff_kuang.GetComponent<UISprite>().alpha = 1;
			eff_kuang.localScale = Vector3.one*1.45f;
			 tweens = eff_kuang.GetComponent<TweenScale>();
			tweens.PlayForward();
			 var iTalpha = eff_kuang.GetComponent<TweenAlpha>();
			iTalpha.PlayForward();


			//设置位置
			ItemObj.SetActive(true);
			ItemObj.transform.localPosition = pos;
			//设置图标
			GameTools.SetGoodsIconUISprite(ItemObj.transform.FindChild("spr_Icon").GetComponent<UISprite>(),propInfo[0],true);
			UILabel lb_Goodnum = ItemObj.transform.FindChild("lab_Count").GetComponent<UILabel>();
			lb_Goodnum.text = propInfo[1].ToString();
		}
		
		void FindObj()
		{
			// Returns once the sibling view exists, so the prefab is loaded and wired only once.
			if(Obj_ShowAward != null) return;
			texture_Award = transform.FindChild ("BY_lihe_eff/lihe").GetComponent<UITexture>();
			if(texture_Award != null)
			{
				texture_Award.mainTexture = AssetUtil.GetAsset(0,"Common/texture/"+award_icon) as Texture;
				texture_Award.MakePixelPerfect();

			}
			// Placed under this panel's parent at local zero with unit scale.
			Obj_ShowAward = AssetUtil.GetAsset(0,"UIPrefab/ShowAwardUI/UI_ShowBoxAward") as GameObject;
			Obj_ShowAward.transform.parent = transform.parent;
			Obj_ShowAward.transform.localPosition = Vector3.zero;
			Obj_ShowAward.transform.localScale = Vector3.one;
			Obj_ShowAward.SetActive(true);
			// The mask and the confirm button inside the sibling are both registered, and both
			// lead to the same OnClick branch.
			obj_Collision = Obj_ShowAward.transform.FindChild ("mask").gameObject;
			AddClick (obj_Collision);
			GameObject item_Clone = Obj_ShowAward.transform.FindChild ("Clone").gameObject;
			// Hiding the Clone holder keeps the SingleGoods and eff_baodian templates out of view;
			// their copies go under LbFirstPackage.
			item_Clone.SetActive(false);
			Obj_Clone = item_Clone.transform.FindChild ("SingleGoods").gameObject;
			Obj_Effect_Clone = item_Clone.transform.FindChild ("eff_baodian").gameObject;
			award_Root = Obj_ShowAward.transform.FindChild ("LbFirstPackage");
			btn_Ok = award_Root.FindChild ("popup/confirm_btn").gameObject;
			AddClick (btn_Ok);
			confirm_lab = btn_Ok.transform.FindChild("confirm_lab").GetComponent<UILabel>();

			spr_obtain = award_Root.FindChild("QHLB/spr_firstpackage_libpic").GetComponent<UISprite>();
			// Called last because it writes to confirm_lab and spr_obtain, which are found just
			// above.
			LabReadMoreFormLib();
		}
		#region 多语言适配
		void LabReadMoreFormLib()
		{
			if(!isReadFromLib)return;
			GameTools.SetPicUISprite(spr_obtain,"by_gxnhd",true);
			confirm_lab.text = TextLib.GetText ("button_text_001");
		}
		#endregion
	}
}
