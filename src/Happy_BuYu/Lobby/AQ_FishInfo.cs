/*
 * Shows a slide-in info panel for one aquarium fish and sends that fish's upgrade request. ShowUI
 * takes the fish, fills the labels and starts a position tween from y 208 to 0. Update then
 * refreshes the production countdown each frame and, once more than UI_LAST_TIME of server time
 * has passed, reverses the tween so that TweenFinished hides the panel. The break, reback and info
 * buttons each start their action and close the panel. The static SendFishUpLevel remembers the
 * fish and target position in static fields that HandleInfoRes reads when the reply arrives, so
 * the send must come first.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Sdk;
using Happy_BuYu.UITool;
using PokerCommon.Model.Msg;

namespace Happy_BuYu.Lobby
{
	public class AQ_FishInfo : BY_BasePanel
	{
		private const string TAG = "AQ_FishInfo ";

		public const int UI_LAST_TIME = 3000;

		public const string REBACK_NOTICE_MESSAGE = "rebackNotice_Message";

		public AQ_Fish fish;

		public UIButton btn_break;

		public UIButton btn_reback;

		public UIButton btn_info;

		public UISprite fish_icon;

		public UILabel lab_name;

		public UILabel lab_state;

		public UILabel lab_hunger_value;

		public UILabel lab_produce;

		public UILabel lab_exp_value;

		public UISprite btn_break_spr_font;

		public UISprite btn_reback_spr_font;

		public UILabel lab_hunger_title;

		public UILabel lab_exp_title;

		private TweenPosition m_tweenPos;

		/// <summary>
		/// Set in Awake and cleared in DestroyUI; Hide_obj uses it to reach the panel without
		/// holding a reference.
		/// </summary>
		public static AQ_FishInfo self = null;

		//************- 突破鱼 -************//
		private static bool isSending = false;

		/// <summary>
		/// Remembered by SendFishUpLevel and read by HandleInfoRes; only one pending request is
		/// remembered, and a second send before the reply overwrites it.
		/// </summary>
		private static AQ_Fish upFish;

		/// <summary>
		/// Only the value 1 is tested in HandleInfoRes (tank list); any other value sends the new
		/// fish to the storage list.
		/// </summary>
		private static int sendUpPos;

		//************- 鱼归窖提示 -************//
		public static bool isNoRebackAlert = false;

		//停留的自动关闭时间
		private long openUITime;

		//自动关闭状态
		private bool isClose;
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
		/// <summary>
		/// Does nothing when no instance exists or the panel is already inactive.
		/// </summary>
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
		/// objEx must be an AQ_Fish, or the cast throws; isClose and openUITime are reset so the
		/// auto-close countdown restarts on every open.
		/// </summary>
		public override void ShowUI (object objEx)
		{
			base.ShowUI (objEx);

			this.fish = (AQ_Fish)objEx;

			this.isClose = false;
			this.openUITime = BY_GlobalData.GetServerTime ();

			// The reback alert preference is kept per user id, under the same key that
			// setRebackFishAlert writes.
			isNoRebackAlert = PlayerPrefs.GetInt(REBACK_NOTICE_MESSAGE + BY_GlobalData.m_iUserId , 0) == 1;

			m_tweenPos = gameObject.GetComponent<TweenPosition>();

			// Opening slide goes from y 208 down to 0; Update later swaps these two values for the
			// slide-out.
			m_tweenPos.from.y = 208f;

			m_tweenPos.to.y = 0f;

			// The final false keeps the delegate after the opening slide so the slide-out reaches
			// it too; Add skips a callback already in the list, so repeated opens do not pile them up.
			EventDelegate.Add(m_tweenPos.onFinished, TweenFinished, false);

			PlayMoveAnim();

			this.refreshFish ();

			LabReadMoreFormLib();

			this.PlayUIOpenVClose (0);

			this.gameObject.SetActive (true);
		}

		public void refreshFish()
		{
			this.fish_icon.spriteName = this.fish.fishCof.GetFishIconName ();

			this.lab_name.text = this.fish.fishCof.GetFishName ();

			this.lab_state.text = this.fish.fishCof.GetFishGrowName ();

			this.lab_hunger_value.text = this.getProduceTimeDesc ();

			this.lab_produce.text = Convert.ToString (this.fish.fishCof.productionFishCoin);

			this.lab_exp_value.text = Convert.ToString (this.fish.fishCof.productionExp);

			int growType = this.fish.fishCof.GetGrowNeedType ();

			// The break button is shown only when the grow-need type is 2, the same type that
			// AQ_FishInfo_Storage.getGrowPrice treats as having a price.
			if(growType == 2)
			{
				btn_break.gameObject.SetActive(true);
			}
			else
			{
				btn_break.gameObject.SetActive(false);
			}
		}

		// 界面文字使用多国语
		private void LabReadMoreFormLib()
		{
			// When texts are not read from the library, the labels and sprites keep what the
			// prefab already shows.
			if(!BY_BasePanel.isReadFromLib)
			{
				return;
			}

			GameTools.SetPicUISprite( btn_break_spr_font , "by_szx_tp" , true );
			GameTools.SetPicUISprite( btn_reback_spr_font , "by_szx_sh" , true );

			this.lab_hunger_title.text = TextLib.GetText("alert_583") +"：";

			this.lab_exp_title.text = TextLib.GetText("alert_561");
		}
		
		public void PlayMoveAnim()
		{
			m_tweenPos.enabled = true;
			m_tweenPos.ResetToBeginning();
			m_tweenPos.PlayForward();
		}

		/// <summary>
		/// Hours are not wrapped at 24; for example 3725 seconds gives 1 hour, 2 minutes and 5
		/// seconds, formatted as "01:02:05".
		/// </summary>
		public string getProduceTimeDesc()
		{
			int time = this.fish.getProduceTime ();
			if (time <= 0) {
				return "00:00:00";
			} else {
				int second = time % 60;
				int minute = time / 60 % 60;
				int hour = time / 3600;
				return Convert.ToString(string.Format ("{0:D2}:{1:D2}:{2:D2}", hour, minute, second));
			}
		}

		/// <summary>
		/// The label is refreshed every frame so the countdown keeps moving while the panel is
		/// open.
		/// </summary>
		private void Update()
		{
			this.lab_hunger_value.text = this.getProduceTimeDesc ();

			if (!isClose) 
			{
				long nowTime = BY_GlobalData.GetServerTime ();
				
				if (!isClose && nowTime - this.openUITime > UI_LAST_TIME)  
				{
					//自动关闭
					isClose = true;

					// With from and to swapped, ResetToBeginning puts the panel back at y 0, and
					// enabling the tween runs the slide up to 208, whose finish calls
					// TweenFinished.
					m_tweenPos.from.y = 0f;

					m_tweenPos.to.y = 208f;
					
					m_tweenPos.ResetToBeginning();
					
					m_tweenPos.enabled = true;
				}
			}
		}
		
		/// <summary>
		/// Also runs after the opening slide, but isClose is still false then, so only the
		/// slide-out closes the panel.
		/// </summary>
		public void TweenFinished()
		{
			if (isClose) 
			{
				this.PlayUIOpenVClose (1, "HideUI");
			}
		}
		
		//********* OnClick *********//
		protected override void OnClick (GameObject go)
		{
			CPrint.printString ("click" + go.name);
			// Type 2 with position 1 makes HandleInfoRes put the upgraded fish in the tank list.
			if (go == btn_break.gameObject) {
				//突破
				SendFishUpLevel(fish , 2 , 1);

				this.PlayUIOpenVClose (1, "HideUI");

			} else if (go == btn_reback.gameObject) {
				//鱼归窖
				if (!isNoRebackAlert) {

					// enterRebackFish runs on confirm; setRebackFishAlert is passed as the last
					// callback, and once it has run the saved flag lets later clicks skip this
					// alert.
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_594") , TextLib.GetText("alert_001") , enterRebackFish , true , null , 10 , null , true , setRebackFishAlert);

				} else {
					this.enterRebackFish ();
				}

				this.PlayUIOpenVClose (1, "HideUI");

			} else if (go == btn_info.gameObject) {
				//详情
				UIManager.OpenUI("200" , this.fish , 0f , 0f);

				this.PlayUIOpenVClose (1, "HideUI");

			}
		}

		/// <summary>
		/// Sets the flag shared with AQ_FishInfo_Storage and saves it right away, so the choice
		/// persists for this user id.
		/// </summary>
		public void setRebackFishAlert()
		{
			isNoRebackAlert = true;

			PlayerPrefs.SetInt (REBACK_NOTICE_MESSAGE + BY_GlobalData.m_iUserId , 1);
			
			PlayerPrefs.Save ();
		}

		public void enterRebackFish()
		{
			AQ_Storage.SendChangeFishPos(this.fish , 2);
		}

		//********* 方法(突破鱼) *********//
		public static void SendFishUpLevel(AQ_Fish fish , int type , int pos)
		{
			// Sends message 168 carrying the fish id, type and position, and keeps the fish and
			// position for the reply handler.
			CPrint.printString ("AQ_FishInfoFishBreak --- 水族箱-鱼突破-id:" + fish.id);
			isSending = true;
			FishUpLevel aq = new FishUpLevel ();
			
			aq.id = fish.id;
			aq.type = type;
			aq.pos = pos;

			AQ_FishInfo.sendUpPos = pos;

			AQ_FishInfo.upFish = fish;
			BY_LbHttpMsgReq.HttpSendMsg (168 , aq);
		}
		
		/// <summary>
		/// Reading starts 4 bytes into the buffer; the fields are read in a fixed order (fish id,
		/// type id, grow time, enter time, next sick time) that must match the reply layout.
		/// </summary>
		public static void HandleInfoRes(byte[] pMsg)
		{
			DataInputStream d = new DataInputStream (pMsg, 4);
			int FishId = d.ReadInt ();//鱼id
			int fishTypeId = d.ReadInt ();//鱼种类ID
			
			AQ_Fish newFish = new AQ_Fish(fishTypeId);
			newFish.id = FishId;
			newFish.fishNum = newFish.fishCof.fishNum;
			newFish.fishGrowTime = d.ReadInt ();//通过升级规则给出时间
			newFish.enterGrowTime = BY_GlobalData.GetServerTime ();
			// Multiplying by 1000L keeps the product in 64 bits, so a seconds value such as
			// 1,700,000,000 does not overflow int when turned into milliseconds.
			newFish.enterTime = Tools.JavaTimeToUnityTime(d.ReadInt () * 1000L);//进入时间
			newFish.nextSickTime = Tools.JavaTimeToUnityTime(d.ReadInt () * 1000L);
			// The production countdown is carried over from the old fish, so the upgrade does not
			// reset it.
			newFish.nextProduceTime = AQ_FishInfo.upFish.nextProduceTime;
			
			// The old fish is removed before the new one is added to the tank or storage list.
			AQ_Aquarium.aquarium.RemoveFish(AQ_FishInfo.upFish);

			if(AQ_FishInfo.sendUpPos == 1)
			{
				AQ_Aquarium.aquarium.AddFishToFishTankList(newFish);
			}
			else
			{
				AQ_Aquarium.aquarium.AddFishToFishStorageList(newFish);
			}

			// The new fish reuses the old fish's track, and the track's back-reference is pointed
			// at the new fish.
			newFish.fishTrack = AQ_FishInfo.upFish.fishTrack;

			newFish.fishTrack.fish = newFish;
			
			// When the new body exists, it takes the old body's position and rotation so the fish
			// does not jump.
			if(newFish.go_FishBody_tm != null)
			{
				newFish.go_FishBody_tm.position = AQ_FishInfo.upFish.go_FishBody_tm.position;

				newFish.go_FishBody_tm.rotation = AQ_FishInfo.upFish.go_FishBody_tm.rotation;
			}

			AQ_FishInfo.isSending = false;
		}

		//------ 数据解析 (突破鱼)-----------
		[StructLayout(LayoutKind.Sequential)]
		public class FishUpLevel
		{
			/// <summary>
			/// Sequential layout keeps the field order header, id, type, pos, which the send relies
			/// on.
			/// </summary>
			public LBMsgHeadDef msgHead = new LBMsgHeadDef();
			public int id;
			public int type;
			public int pos;
		}
	}
}
