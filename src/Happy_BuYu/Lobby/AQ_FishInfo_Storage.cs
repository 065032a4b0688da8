/*
 * Shows the detail panel for a stored fish, or for a template fish whose id is -1, and sends the
 * release request. For a template fish, only configuration values are shown and every button is
 * hidden. For a real fish, the panel shows live countdowns and offers reback, release and, when
 * the grow-need type has a price, break. Reback moves a fish from position 1 to 2 (with the shared
 * confirmation alert) or from any other position to 1. Break reuses AQ_FishInfo.SendFishUpLevel
 * with position 2. SendFreeFish sends message 170, and HandleInfoRes applies the reply to the
 * aquarium coin total, the top bar and the storage list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Sdk;
using Happy_BuYu.UITool;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
	public class AQ_FishInfo_Storage : BY_BasePanel
	{
		private const string TAG = "AQ_FishInfo_Storage ";

		public static AQ_FishInfo_Storage self;
		
		public AQ_Fish fish;

		/// <summary>
		/// Child named "collision", looked up in ShowUI; a click on it closes the panel.
		/// </summary>
		private GameObject collision;

		public UIButton btn_reback;

		public UIButton btn_release;

		public UIButton btn_break;

		public UISprite fish_icon;
		
		public UILabel lab_name;
		
		public UILabel lab_state_value;
		
		public UILabel lab_uptime_value;
		
		public UILabel lab_produce_value;
		
		public UILabel lab_exp_value;

		public UILabel lab_uplv_value;

		public UILabel lab_release_value;

		public UILabel lab_hunger_time;

		public UISprite btn_reback_spr_font;

		public UISprite btn_release_spr_font;
		
		public UISprite btn_break_spr_font;

		public UILabel lab_state_title;

		public UILabel lab_uptime_title;

		public UILabel lab_produce_title;

		public UILabel lab_exp_title;

		public UILabel lab_upLv_title;

		public UILabel lab_release_title;
		
		public UILabel lab_hungerTime_title;

		//-------- 休息舱鱼详情 (放生) -----------
		private static bool isSending = false;
		
		public override void Awake ()
		{
			self = this;
			
			base.Awake ();
		}
		public override void HideUI ()
		{
			base.HideUI ();
			
			this.gameObject.SetActive (false);
		}
		public static void Hide_obj()
		{
			if(self != null && self.gameObject != null && self.gameObject.activeSelf)
			{
				self.HideUI();
			}
		}
		public override void DestroyUI ()
		{
			base.DestroyUI ();
			
			self = null;
		}
		/// <summary>
		/// objEx must be an AQ_Fish; if the "collision" child is missing, the lookup throws. The
		/// reback alert flag is reloaded from the key that AQ_FishInfo also uses, so both panels
		/// agree.
		/// </summary>
		public override void ShowUI (object objEx)
		{
			base.ShowUI (objEx);
			
			this.fish = (AQ_Fish)objEx;

			AQ_FishInfo.isNoRebackAlert = PlayerPrefs.GetInt(AQ_FishInfo.REBACK_NOTICE_MESSAGE + BY_GlobalData.m_iUserId , 0) == 1;

			this.collision = base.transform.FindChild("collision").gameObject;

			this.AddClick(this.collision);

			this.refreshFish ();

			LabReadMoreFormLib();

			this.PlayUIOpenVClose (0);
			
			this.gameObject.SetActive (true);
		}
		
		public void refreshFish()
		{
			this.fish_icon.spriteName = this.fish.fishCof.GetFishIconName ();
			
			this.lab_name.text = this.fish.fishCof.GetFishName ();
			
			this.lab_state_value.text = this.fish.fishCof.GetFishGrowName ();
			
			this.lab_produce_value.text = Convert.ToString (this.fish.fishCof.productionFishCoin);
			
			this.lab_exp_value.text = Convert.ToString (this.fish.fishCof.productionExp);

			// The second element of sellPriceArr is the release price, the same value shown in the
			// release confirmation.
			this.lab_release_value.text = Convert.ToString (this.fish.fishCof.sellPriceArr[1]);

			// A template fish has no server record, so the upgrade row and all three buttons are
			// hidden, and the durations come from configuration, multiplied by 60 before they are
			// formatted as seconds.
			if(this.fish.id == -1) //默认id
			{
				this.lab_uplv_value.transform.parent.gameObject.SetActive(false);

				this.btn_reback.gameObject.SetActive(false);

				this.btn_release.gameObject.SetActive(false);

				this.btn_break.gameObject.SetActive(false);

				this.lab_uptime_value.text = this.getGrowTimeDesc( this.fish.fishCof.GetGrowNeedTime() * 60 );

				this.lab_hunger_time.text = this.getProduceTimeDesc(this.fish.fishCof.productionTime * 60);
			}
			else
			{
				this.btn_reback.gameObject.SetActive(true);

				this.btn_release.gameObject.SetActive(true);

				this.lab_uptime_value.text = this.getGrowTimeDesc( this.fish.getGrowTime() );

				this.lab_hunger_time.text = this.getProduceTimeDesc(this.fish.getProduceTime());

				// -1 means there is no upgrade price; the remaining two buttons are then centred
				// at x -100 and 100 instead of -200 and 0.
				int growPrice = this.getGrowPrice(this.fish.fishCof.GetGrowNeedArr());

				if(growPrice == -1)
				{
					this.lab_uplv_value.transform.parent.gameObject.SetActive(false);
					
					this.btn_break.gameObject.SetActive(false);

					this.btn_reback.transform.localPosition = new Vector3(-100f , -260f , 0f);

					this.btn_release.transform.localPosition = new Vector3(100f , -260f , 0f);
				}
				else
				{
					this.btn_reback.transform.localPosition = new Vector3(-200f , -260f , 0f);
					
					this.btn_release.transform.localPosition = new Vector3(0f , -260f , 0f);

					this.lab_uplv_value.transform.parent.gameObject.SetActive(true);
					
					this.lab_uplv_value.text = Convert.ToString(growPrice);
					
					this.btn_break.gameObject.SetActive(true);
				}

				// Position type 1 uses the same reback sprite as AQ_FishInfo; any other position
				// uses the other sprite.
				if(this.fish.fishPos_Type == 1)
				{
					GameTools.SetPicUISprite(this.btn_reback_spr_font , "by_szx_sh" , true);
				}
				else
				{
					GameTools.SetPicUISprite(this.btn_reback_spr_font , "by_szx_zc" , true);
				}
			}
		}

		// 文字读表
		private void LabReadMoreFormLib()
		{
			if(!BY_BasePanel.isReadFromLib)
			{
				return;
			}

			GameTools.SetPicUISprite( btn_release_spr_font , "by_szx_fs" , true );
			GameTools.SetPicUISprite( btn_break_spr_font , "by_szx_tp" , true );

			lab_state_title.text = TextLib.GetText("alert_562") +"：";
			lab_uptime_title.text = TextLib.GetText("alert_563") +"：";
			lab_produce_title.text = TextLib.GetText("alert_564") +"：";
			lab_exp_title.text = TextLib.GetText("alert_561") +"：";

			lab_upLv_title.text = TextLib.GetText("alert_565") +"：";
			lab_release_title.text = TextLib.GetText("alert_566") +"：";
			lab_hungerTime_title.text = TextLib.GetText("alert_583") +"：";
		}
		
		/// <summary>
		/// A leftover second rounds the minute up while still printing the seconds; for example
		/// 3725 gives 1 h, 2 min, 5 s, then minute becomes 3, giving "01:03:05". Non-positive time
		/// shows "-:-".
		/// </summary>
		public string getGrowTimeDesc(int time)
		{
			if (time <= 0) {
				return "-:-";
			} else {
				int second = time % 60;
				int minute = time / 60 % 60;
				int hour = time / 3600;

				if(second > 0)
				{
					minute ++;
				}

				return Convert.ToString(string.Format ("{0:D2}:{1:D2}:{2:D2}", hour, minute, second));
			}
		}

		/// <summary>
		/// Same rounding as getGrowTimeDesc, but non-positive time shows "00:00:00".
		/// </summary>
		public string getProduceTimeDesc(int time)
		{
			if (time <= 0) {
				return "00:00:00";
			} else {
				int second = time % 60;
				int minute = time / 60 % 60;
				int hour = time / 3600;
				
				if(second > 0)
				{
					minute ++;
				}

				return Convert.ToString(string.Format ("{0:D2}:{1:D2}:{2:D2}", hour, minute, second));
			}
		}

		/// <summary>
		/// The first element is the grow-need type and the second is its price; only type 2 has a
		/// price. A list shorter than its index needs throws.
		/// </summary>
		public int getGrowPrice(List<int> growNeedArr)
		{
			int type = growNeedArr[0];
			
			if(type == 2)
			{
				return growNeedArr[1];
			}
			
			return -1;
		}

		/// <summary>
		/// Only a real fish at position type 1 gets live countdowns, and the grow time updates only
		/// when the grow-need type is 1.
		/// </summary>
		private void Update()
		{
			if(this.fish.id != -1 && this.fish.fishPos_Type == 1)
			{
				this.lab_hunger_time.text = this.getProduceTimeDesc(this.fish.getProduceTime());

				if(this.fish.fishCof.GetGrowNeedType() == 1)
				{
					this.lab_uptime_value.text = this.getGrowTimeDesc( this.fish.getGrowTime() );
				}
			}
		}

		//********* OnClick *********//
		protected override void OnClick (GameObject go)
		{
			CPrint.printString ("click" + go.name);
			 if (go == collision) {
				this.PlayUIOpenVClose(1 , "HideUI");
			} else if (go == btn_reback.gameObject) {
				// Position type 1 moves to 2, behind the alert unless it is suppressed; any other
				// position moves straight to 1 without asking.
				if(this.fish.fishPos_Type == 1)
				{
					//魚歸窖
					if (!AQ_FishInfo.isNoRebackAlert) { 
						BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_594") , TextLib.GetText("alert_001") , confirmRebackFish , true , null , 10 , null , true , setRebackFishAlert);
					} else {
						this.confirmRebackFish ();
					}
				}
				else
				{
					AQ_Storage.SendChangeFishPos(this.fish , 1);
				}

				this.PlayUIOpenVClose(1 , "HideUI");
			} else if (go == btn_release.gameObject) {
				int sellPrice = this.fish.fishCof.sellPriceArr[1];

				// No suppression callback is passed, so release always asks for confirmation.
				BY_AlertPanel.m_instance.Display(string.Format(TextLib.GetText("alert_597") , sellPrice) , TextLib.GetText("alert_001") , confirmReleaseFish , true , null , -1 , null , true);

				this.PlayUIOpenVClose(1 , "HideUI");
			} else if(go == btn_break.gameObject) {
				// Position 2 makes AQ_FishInfo.HandleInfoRes put the upgraded fish in the storage
				// list.
				AQ_FishInfo.SendFishUpLevel(this.fish , 2 , 2);

				this.PlayUIOpenVClose(1 , "HideUI");
			}
		}

		/// <summary>
		/// Writes the flag and preference key that AQ_FishInfo also reads, so suppressing the alert
		/// in either panel covers both.
		/// </summary>
		public void setRebackFishAlert()
		{
			AQ_FishInfo.isNoRebackAlert = true;
			
			PlayerPrefs.SetInt (AQ_FishInfo.REBACK_NOTICE_MESSAGE + BY_GlobalData.m_iUserId , 1);
			
			PlayerPrefs.Save ();
		}

		public void confirmRebackFish()
		{
			AQ_Storage.SendChangeFishPos(this.fish , 2);
		}

		public void confirmReleaseFish()
		{
			//放生
			AQ_FishInfo_Storage.SendFreeFish(this.fish);
		}

		//********* 方法(放生) *********//
		public static void SendFreeFish(AQ_Fish fish)
		{
			// Sends message 170 with just the fish id; the aquarium changes only when
			// HandleInfoRes handles the reply.
			CPrint.printString ("AQ_FishInfo_StorageSendFreeFish --- 水族箱-鱼放生-id:" + fish.id);
			isSending = true;
			ReqFreeFish aq = new ReqFreeFish ();
			
			aq.fishId = fish.id;
			
			BY_LbHttpMsgReq.HttpSendMsg (170 , aq);
		}
		
		/// <summary>
		/// Reads the released fish id and then the new coin total 4 bytes in, shows the total in
		/// top-bar slot 6, removes the fish, and refreshes the storage list only if that panel
		/// exists.
		/// </summary>
		public static void HandleInfoRes(byte[] pMsg)
		{
			DataInputStream d = new DataInputStream (pMsg, 4);
			int FishId = d.ReadInt ();//鱼ID
			
			AQ_Aquarium.aquarium.fishCoin = d.ReadInt ();//金币魚的総數
			
			UI_Lb_Top.self.SetMoneyEtc(6 , AQ_Aquarium.aquarium.fishCoin);//更新ITEM數
			
			AQ_Aquarium.aquarium.RemoveFishById(FishId);
			
			if(AQ_Storage.self != null)
			{
				AQ_Storage.self.ReceiveSendGetStorageFish ();
			}

			AQ_FishInfo_Storage.isSending = false;
		}

		//----------- 静态类部分 (放生) -----------
		[StructLayout(LayoutKind.Sequential)]
		public class ReqFreeFish
		{
			/// <summary>
			/// Sequential layout keeps the header before fishId.
			/// </summary>
			public LBMsgHeadDef msgHead = new LBMsgHeadDef();
			public int fishId;
		}
	}
}
