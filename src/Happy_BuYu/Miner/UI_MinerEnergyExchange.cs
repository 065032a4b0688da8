/*
 * Lists the energy items for sale and handles purchase clicks on them. Awake clones a template row
 * into the grid for each Type_Energy store entry and attaches a UILink carrying a
 * BY_MinerStoreItem, which the click handler reads back later. A purchase click checks the
 * player's funds, then the energy buy cap, and only then records the item on
 * UI_MinerMap.self.sendStoreData and sends the buy request. A shortage alert's callback opens the
 * payment UI.
 */
using System;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Util;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Miner
{
	public class UI_MinerEnergyExchange : BY_BasePanel
	{
		private const string TAG = "UI_MinerEnergyExchange";
		public static UI_MinerEnergyExchange self;
		public GameObject clone_Item;
		public UIButton btn_Close;
		public UIPanel scroll_List_Energy;
		public UIGrid grid_Energy;
		public UISprite spr_Title;

		BY_LbPlayerNode lobbyPlayerNode;

		public override void Awake ()
		{
			self = this;
			base.Awake ();
			clone_Item = transform.FindChild ("Clone/CloneItem").gameObject;
			lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
			
			System.Collections.Generic.List<MinerStoreData> lis = BY_GoldenMinerData.GetStoreDataByType (BY_MinerStoreItem.StoreType.Type_Energy);
			
			for (int i = 0; i < lis.Count; i++) {
				MinerStoreData data = lis [i];
				// Each row is a copy of the template, placed at zero position and unit scale, and
				// AddClick routes its clicks to OnClick.
				GameObject go = Sdk.Tools.Instantiate (clone_Item, grid_Energy.transform, Vector3.zero, Vector3.one);
				BY_MinerStoreItem ui_minerStoreItem = new BY_MinerStoreItem (go, data);
				go.SetActive (true);
				AddClick (go);
				UILink curLink = go.AddComponent<UILink> ();
				curLink.BY_MinerStoreItem = ui_minerStoreItem;
			}
			// Asks the grid to lay out the newly added rows.
			grid_Energy.repositionNow = true;
			PicLib.SetUISpriteByNum (spr_Title, "by_kg_tldh_title", true, 0, 0);
		}
		
		public override void ShowUI (object objEx)
		{
			base.ShowUI (objEx);
			gameObject.SetActive (true);
		}
		
		protected override void OnClick (GameObject go)
		{
			CPrint.printString ("UI_MinerEnergyExchange click" + go.name);
			if (go == btn_Close.gameObject) {
				UIManager.HideUI ("191");
			}
			// Both the row itself and its price button buy the item. The button's link sits two
			// levels up, on the row.
			if (go.name == "btn_Price" || go.name.StartsWith ("CloneItem_Energy_")) {
				UILink curLink = go.transform.GetComponent<UILink> ();
				//按钮可能都是小按钮，要判断一下
				if (go.name == "btn_Price") {
					curLink = go.transform.parent.parent.GetComponent<UILink> ();
				}
				if (curLink == null) {
					return;
				}

				// price holds [currency type, amount]. Type 1 is checked against _m_iIntegral and
				// type 2 against coupon; any other type skips the funds check.
				if (curLink.BY_MinerStoreItem.storeData.price [0] == 1) {
					//如果是钻石购买，那么，判定一下钻石是否充足:
					if (lobbyPlayerNode._m_iIntegral < curLink.BY_MinerStoreItem.storeData.price [1]) {
						BY_AlertPanel.m_instance.Display (TextLib.GetText ("alert_101"), null, CallBack_AlertBuyDiamond, false);
						return;
					}
				} else if (curLink.BY_MinerStoreItem.storeData.price [0] == 2) {
					if (lobbyPlayerNode.coupon < curLink.BY_MinerStoreItem.storeData.price [1]) {
						BY_AlertPanel.m_instance.Display (TextLib.GetText ("alert_071"), null, CallBack_AlertBuyCoupon, false);
						return;
					}
				}
				//判断是否已经达到购买能量的上限。
				if (BY_GoldenMinerData.m_MinerEnergy >= BY_GoldenMinerData.m_MinerMaxBuyEnergyLimit) {
					BY_AlertPanel.m_instance.Display (TextLib.GetText ("alert_478"), null, null, false);
					return;
				}
				//发送购买协议。
				UI_MinerMap.self.sendStoreData = curLink.BY_MinerStoreItem.storeData;
				BY_MinerNetSender.SendMinerBuyItem (curLink.BY_MinerStoreItem.storeData.num);
			}
		}
		
		private static void CloseUI ()
		{
		}

		private static void CallBack_AlertBuyCoupon ()
		{
			UI_Pay.OpenUI ("103", null);
		}
		
		private static void CallBack_AlertBuyDiamond ()
		{
			UI_Pay.OpenUI ("102", null);
		}

		public override void HideUI ()
		{
			base.HideUI ();
			gameObject.SetActive (false);
		}

		public override void DestroyUI ()
		{
			base.DestroyUI ();
			self = null;
		}
	}
}
