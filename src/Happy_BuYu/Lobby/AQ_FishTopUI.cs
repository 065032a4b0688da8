/*
 * Keeps one overlay per fish, keyed by fish id, each cloned from the hidden "fish_target" child
 * and made to follow the fish's body transform. ShowUI must run before addFish, because the
 * template is found there. The overlay's progress bar is also stored on the fish, so the fish can
 * drive it directly. removeFish destroys the clone, and DestroyUI clears the table.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Sdk;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
	public class AQ_FishTopUI :BY_BasePanel
	{
		private const string TAG = "AQ_FishTopUI ";
		
		public static AQ_FishTopUI self;
		
		public GameObject singleSprite;
		
		/// <summary>
		/// Maps fish id to FishUI; an id can appear only once, because addFish returns early on
		/// duplicates.
		/// </summary>
		private Hashtable fishUIs = new Hashtable();
		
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
			
			fishUIs.Clear ();
		}
		public override void ShowUI (object objEx)
		{
			base.ShowUI (objEx);
			
			this.singleSprite = this.transform.Find ("fish_target").gameObject;
			
			this.singleSprite.SetActive (false);
			
			UIPanel up = this.transform.GetComponent<UIPanel>();
			
			// A depth of -1 places this panel below panels with higher depth.
			up.depth = -1;
			
			this.PlayUIOpenVClose (0);
			
			this.gameObject.SetActive (true);
		}
		
		public void addFish(AQ_Fish fish)//每次新建鱼， 新建一个单独的UI ，用作buff的时间条· 采取follow，因为UI是renderqueue直接到了最上层，会初始遮挡掉按钮事件
		{
			if (this.fishUIs.Contains (fish.id)) {
				return;
			}
			
			FishUI topUI = new FishUI();
			
			GameObject obj = UnityEngine.Object.Instantiate (this.singleSprite);
			
			obj.SetActive (true);
			
			// The clone is reparented under this panel and takes its layer, so the same camera
			// draws it.
			obj.transform.parent = this.transform;

			obj.layer = this.transform.gameObject.layer;

			obj.transform.localRotation = Quaternion.Euler (0f, 0f, 0f);//这个操作用在子UI上的

			obj.transform.localScale = new Vector3 (1f , 1f , 1f);
			
			topUI.obj = obj;
			
			Transform fishStateTm = obj.transform.FindChild("box_btn/fish_state");
			
			topUI.fishStateObj = fishStateTm.gameObject;
			
			topUI.state_sprite = fishStateTm.FindChild("state_sprite").GetComponent<UISprite>();

			topUI.hungerTimeBar = obj.transform.FindChild("box_btn/bar_ground").GetComponent<UIProgressBar>();

			// The fish keeps a reference to this bar so it can update its own hunger display.
			fish.hungerTimeBar = topUI.hungerTimeBar;
			
			UIFollowTarget ufw = obj.AddComponent<UIFollowTarget>();
			
			ufw.target = fish.go_FishBody_tm;

			ufw.forwardTrans = fishStateTm;
			
			this.fishUIs.Add(fish.id , topUI);

			topUI.hungerTimeBar.value = fish.getProduceTimeRate();

			// The bar starts hidden unless feeding is in progress.
			if(!AQ_Tank.IsFeeding)
			{
				topUI.hungerTimeBar.gameObject.SetActive(false);
			}

			this.updateFishState (fish);
		}

		/// <summary>
		/// An unknown id is ignored; otherwise the clone is destroyed and its entry removed.
		/// </summary>
		public void removeFish(AQ_Fish fish)
		{
			if (this.fishUIs.Contains (fish.id)) {
				FishUI topUI = this.fishUIs[fish.id] as FishUI;
				
				if(topUI.obj != null)
				{ 
					UnityEngine.Object.Destroy(topUI.obj);
				}
				
				this.fishUIs.Remove(fish.id); 
			}
		}

		/// <summary>
		/// Whatever the fish's state, this only hides the state object of a registered fish.
		/// </summary>
		public void updateFishState(AQ_Fish fish)
		{
			if (this.fishUIs.Contains (fish.id)) {
				FishUI topUI = this.fishUIs[fish.id] as FishUI;
				
				if(topUI.fishStateObj != null)
				{
					topUI.fishStateObj.SetActive(false);
				}
			}
		}
		
		private void Update ()
		{
		}
		
		public class FishUI
		{
			public GameObject obj;
			
			public GameObject fishStateObj;
			
			public UISprite state_sprite;

			public UIProgressBar hungerTimeBar;
		}
	}
}
