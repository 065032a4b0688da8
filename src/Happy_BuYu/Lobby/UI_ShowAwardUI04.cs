/*
 * Shows a row of reward items from an ExParam, which holds {prop id, count} rows and a source
 * type. Item objects are cloned from a template once and reused on later shows. ShowUI runs
 * FindObj once, and InitAwardList then positions each valid row while SetItemObj fills its icon,
 * count, debris mark and timing. Clicks are ignored until finishPlay clears isPlayAni, which
 * happens at once for a custom activity and after 2 s otherwise. OnClick then opens the miner win
 * or fail panel for the gold miner source and hides, and HideUI deactivates the pooled items.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PokerCommon.Util;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
	public class UI_ShowAwardUI04 : BY_BasePanel
	{
		private const string TAG = "UI_ShowAwardUI04 ";
		//UI引用
		public static UI_ShowAwardUI04 self ;
		/// <summary>
		/// The param from the last ShowUI; as a struct its fromType defaults to
		/// FromType_GolderMiner when it was never set.
		/// </summary>
		public UI_ShowAwardUI04.ExParam curExParam;
		public enum FromType{
			FromType_GolderMiner = 0,
			FromType_CustomizeActivity
		}
		public struct ExParam{
			public int[][] list_Award;
			public FromType fromType;
		}

		private GameObject collision;
		public UIButton btn_Ok;
		
		public Transform parent_Item;
		public GameObject clone_Item;
		/// <summary>
		/// Pool of cloned items indexed by award position; it grows when a longer list arrives and
		/// is reused on later shows.
		/// </summary>
		public List<GameObject> list_Item;
		
		/// <summary>
		/// Set true by ShowUI and cleared only by finishPlay, which InitAwardList calls or
		/// schedules; while it is true, OnClick does nothing.
		/// </summary>
		bool isPlayAni;


		/// <summary>
		/// 从本地库里读取语言
		/// </summary>
		public UISprite spr_obtain;
		public UILabel lab_ok_libpub;

		/// <summary>
		/// awake this instance.
		/// </summary>
		public override void Awake ()
		{
			self = this;
			base.Awake ();

			list_Item = new List<GameObject> ();
		}

		/// <summary>
		/// hide this instance.
		/// </summary>
		public override void HideUI ()    //隐藏UI
		{ 
			base.HideUI ();
			
			gameObject.SetActive (false);
			// Hiding every pooled item means entries not refilled by the next list stay hidden.
			for(int i=0;list_Item != null && i < list_Item.Count;i++)
			{
				list_Item[i].SetActive(false);
			}
		}
		/// <summary>
		/// destroy UI.
		/// </summary>
		public override void DestroyUI ()   //销毁UI
		{          
			base.DestroyUI ();
			
			self = null;
		}
		/// <summary>
		/// view show.
		/// </summary>
		public override void ShowUI (System.Object objEx)
		{
			base.ShowUI (objEx);
			isPlayAni = true;

			FindObj ();
			
			if(objEx != null)
			{
				curExParam = (ExParam)objEx;
				InitAwardList();
			}
			
			gameObject.SetActive (true);

			PlayUIOpenVClose (0);
		}

		/// <summary>
		/// 点击事件
		/// </summary>
		protected override void OnClick (UnityEngine.GameObject go)
		{
			if(!isPlayAni)
			{
				if(go == btn_Ok.gameObject || go ==collision)
				{
					if(curExParam.fromType == FromType.FromType_GolderMiner)
					{
						if(Miner.UI_MinerResult.self.resultType == Miner.UI_MinerResult.ResultType.TYPE_SUCCESS)
						{
							// Passes whether UI_MinerMap's refreshCount is exactly 2.
							Miner.UI_MinerWin.ShowUI(Miner.UI_MinerMap.self.refreshCount == 2);
						}
						else if(Miner.UI_MinerResult.self.resultType == Miner.UI_MinerResult.ResultType.TYPE_TIMEOVER)
						{
							Miner.UI_MinerFail.ShowUI();
						}
					}
					else if(curExParam.fromType == FromType.FromType_CustomizeActivity){}
					
					// Reached for both source types once clicks are allowed; the custom activity
					// branch adds nothing before hiding.
					HideUI ();
				}
			}
		}


		/// <summary>
		/// 列出奖励列表.
		/// </summary>
		void InitAwardList()
		{
			if(curExParam.list_Award != null)
			{
				for(int i = 0;i < curExParam.list_Award.Length;i++)
				{
					if(curExParam.list_Award[i][0] >= 0)
					{
						Vector3 pos = Vector3.zero;
						// Centres the row with 180 spacing: three entries give x -180, 0 and 180,
						// one gives 0. A skipped negative id still keeps its position.
						pos.x = -90*(curExParam.list_Award.Length - 1) + 180 * i;
						pos.y = 10 ;
						// Reuses the pooled item at the same index, otherwise clones clone_Item
						// under parent_Item and adds it to the pool.
						if(i < list_Item.Count)
						{
							SetItemObj(list_Item[i],curExParam.list_Award[i],pos,i);
						}
						else
						{
							GameObject newItem = Sdk.Tools.Instantiate(clone_Item,parent_Item,pos,Vector3.one);
							list_Item.Add(newItem);
							
							SetItemObj(newItem,curExParam.list_Award[i],pos,i);
						}
					}
				}

				//延时奖励矿工
				if(curExParam.fromType == FromType.FromType_CustomizeActivity)
					{
					// A custom activity unblocks clicks immediately; other sources wait 2 s.
					finishPlay();
				}
				else
				Invoke("finishPlay",2.0f);
			}
		}
	
		void SetItemObj(GameObject ItemObj,int[] propInfo,Vector3 pos,int index)
		{
			if(ItemObj == null || propInfo == null)return;

			UISprite spr_Icon = ItemObj.transform.FindChild("spr_Icon").GetComponent<UISprite>();
			UITexture texture_Icon = ItemObj.transform.FindChild("spr_Icon").GetComponent<UITexture>();
			
			GameObject obj_Debris =ItemObj.transform.FindChild("spr_Debris").gameObject;
			//设置图标
			UILabel lb_Goodnum = ItemObj.transform.FindChild("lb_Count").GetComponent<UILabel>();

			// Dynamic props show a downloaded texture instead of an atlas sprite. A UITexture with
			// the sprite's depth and size is added the first time and stays on the item for reuse.
			if(GlobalVO.BY_PropManage.IsDynamic(propInfo[0]))
			{
				if(texture_Icon == null)
				{
					texture_Icon = ItemObj.transform.FindChild("spr_Icon").gameObject.AddComponent<UITexture>();
					texture_Icon.depth = spr_Icon.depth;
					texture_Icon.SetDimensions(spr_Icon.width,spr_Icon.height);
				}
				texture_Icon.enabled = true;
				spr_Icon.enabled = false;
				
				// The URL is UI_CustomizeActivity.staticUrl, the language type as a number and the
				// icon name plus .png; the local path is under activityTex in resFullPath.
				DownloadPicture.DownloadPic(CustomActivity.UI_CustomizeActivity.staticUrl + "/" + (int)GlobalVO.BY_CenterServerManage.languageType
				                            + "/" + GlobalVO.BY_PropManage.GetPropIconName(propInfo[0]) + ".png"
				                            ,GameSet.resFullPath+"activityTex/"+ GlobalVO.BY_PropManage.GetPropIconName(propInfo[0]) + ".png",false,texture_Icon,null,true);
			}
			else
			{
				// Static props switch back to the sprite, turning off any texture left from an
				// earlier dynamic prop.
				if(texture_Icon != null)
				{
					texture_Icon.enabled = false;	
				}
				
				spr_Icon.enabled = true;
				GameTools.SetGoodsIconUISprite(spr_Icon,propInfo[0]);
			}

			lb_Goodnum.text = propInfo[1].ToString();
			// Prop type 5 turns on the spr_Debris child, and every other type turns it off.
			if(GlobalVO.BY_PropManage.GetPropType(propInfo[0]) == 5)
			{
				obj_Debris.gameObject.SetActive(true);
			}
			else{obj_Debris.gameObject.SetActive(false);}
			//设置延时
			Delay delay = ItemObj.GetComponent<Delay>();
			if(delay != null)
			{
				// Start delay is 0.3 + 0.1·index s, so the third item waits 0.5 s.
				delay.delayTime = 0.3f + index * 0.1f;
			}
			// One sound per item, staggered by 0.1 s, with the first played at once.
			Invoke("playMusic",(index)*0.1f);
			//设置位置
			ItemObj.transform.localPosition = pos;
			ItemObj.SetActive(true);
		}

		void playMusic()
		{
			PokerCommon.Music.MusicManage.PlayMusicByNum("goldbag1",-1);
		}
		
		void finishPlay()
		{
			isPlayAni = false;
		}
		
		/// <summary>
		/// 寻找对象
		/// </summary>
		void FindObj()
		{
			// A non-null clone_Item means the lookups were done, so this runs once; an
			// inspector-assigned clone_Item skips all of them.
			if(clone_Item != null)return;

			collision = transform.FindChild ("collision").gameObject;
			AddClick (collision);
			
			LabReadMoreFormLib();
			clone_Item = transform.FindChild ("item_Clone").gameObject;
			clone_Item.SetActive(false);
			parent_Item = transform.FindChild ("itemShow");
		}
		#region 多语言适配
		void LabReadMoreFormLib()
		{
			if(!isReadFromLib)return;
			GameTools.SetPicUISprite(spr_obtain,"by_gxnhd",true);
			lab_ok_libpub.text = TextLib.GetText ("alert_001");
		}
		#endregion


	}
}
