/*
 * Drives the screen where the player picks props before entering a miner level. It lists owned
 * props (items named choiceProp_) with their counts, and store props not yet owned (items named
 * storeProp_), which open a buy-confirm panel. It also shows three slots (spr_IntoProp1 to 3) that
 * the player fills by clicking owned props. A single OnClick routes every click, first by object
 * identity and then by name prefix. A slot's contents live in its UILink.BY_MinerGoodsBase, where
 * null means empty. Fly and fade tweens set flags that block clicks until their Invoke callbacks
 * clear the flags and lay the slots out again, reading level, goods and map state through
 * UI_MinerMap.self.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Happy_BuYu.UITool;
using PokerCommon.Music;
using Happy_BuYu.Lobby;
using Sdk;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Miner{
    /// <summary>
    /// 选择道具界面
    /// </summary>
    public class UI_MinerChoiceProp : BY_BasePanel
    {
        private const string TAG = "UI_MinerChoiceProp";
        /// <summary>
        /// Set in Awake and cleared in DestroyUI; the static alert callbacks reach panel_buyConfirm
        /// through it, so they need an instance that still exists.
        /// </summary>
        public static UI_MinerChoiceProp self;

        public GameObject btn_MainClose;            //左上角返回按钮
        public GameObject btn_start;                //开始按钮

        public GameObject eff_tili;                 //进入动画

        public Transform trans_choicePropParent;    //选择道具父类
        public GameObject choiceProp_clone;         //选择道具克隆
        
        public UIPanel panel_buyConfirm;            //购买确认面板
        public GameObject btn_buy;                  //购买按钮
        public GameObject btn_close;                //关闭按钮

        public UISprite spr_MoneyIcon;              //购买金钱贴图
        public UISprite spr_propIcon;               //购买道具贴图
        public UILabel lb_prop_note;                //道具提示（左下角）
        public UILabel lab_start_libpub;
        public UILabel lb_MoneyCount;               //购买金钱数量
        public UILabel lb_propCount;                //购买道具数量
        public UILabel lb_ConfirmPropNote;          //购买道具说明
        public UILabel lb_ConsumeEnergy;            //消耗体力
        public UILabel lb_IntoPropTips;             //进入提示（3张）
        public UILabel lb_Title;
        public GameObject curClickProp;             //当前点击的道具
        public GameObject curStoreProp;             //当前点击的商城道具

        /// <summary>
        /// The three slots found in Awake. Sorting replaces this field with a new, reordered list
        /// so that filled slots come before empty ones.
        /// </summary>
        private List<GameObject> list_IntoProp = new List<GameObject>();    //当前进入关卡道具列表
        /// <summary>
        /// Item objects are pooled: InitChoicePropShow creates them only when the pool is too small
        /// and reuses them on later showings, and HideUI hides them instead of destroying them.
        /// </summary>
        public List<GameObject> list_choiceProp = new List<GameObject>();   //可选择道具列表
        public List<GameObject> list_storeProp = new List<GameObject>();    //可购买道具列表

        /// <summary>
        /// Each flag is true from the start of its tween until the matching Invoke callback runs,
        /// and OnClick ignores every click while either is set.
        /// </summary>
        private bool isPlayFlyAni;          //是否在播放放入道具1飞入动画
        private bool isPlayFadeOutAni;      //是否在播放放入道具0淡出动画

        /// <summary>
        /// Assigned in ActiveGameObject and read by the currency checks in the btn_buy branch, so
        /// buying depends on ShowUI having run first.
        /// </summary>
        private BY_LbPlayerNode lobbyPlayerNode;

        /// <summary>
        /// Resets both animation flags so a new showing accepts clicks, marks the map as being in
        /// prop choice, then builds the item grid and slot row.
        /// </summary>
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            isPlayFadeOutAni = false;
            isPlayFlyAni = false;

            UI_MinerMap.self.curMapState = UI_MinerMap.MapState.MAPSTATE_CHOICEPROP;
            ActiveGameObject();
        }
        public override void Awake()
        {
            // Assigned before base.Awake so that self is already available to anything that runs
            // during the base setup.
            self = this;
            base.Awake();
            lb_Title = transform.FindChild("spr_title/lb_Title").GetComponent<UILabel>();
            btn_MainClose = this.transform.FindChild("btn_MainClose").gameObject;
            btn_start = this.transform.FindChild("btn_start").gameObject;
            {
                lb_ConsumeEnergy = btn_start.transform.FindChild("lab_consumeTiLi").GetComponent<UILabel>();
            }
            eff_tili = transform.FindChild("eff_tili").gameObject;

            trans_choicePropParent = this.transform.FindChild("trans_propList");
            choiceProp_clone = transform.FindChild("prop_clone").gameObject;

            panel_buyConfirm = transform.FindChild("panel_buyConfirm").GetComponent<UIPanel>();
            {
                btn_buy = panel_buyConfirm.transform.FindChild("btn_Buy").gameObject;
                btn_close = panel_buyConfirm.transform.FindChild("btn_close").gameObject;
                lb_ConfirmPropNote = panel_buyConfirm.transform.FindChild("lb_propNote").GetComponent<UILabel>();
            }

            // Each slot gets its UILink here; every later read of a slot's contents goes through
            // this component.
            for (int i = 0; i < 3; i++)
            {
                GameObject go = transform.FindChild("spr_IntoProp" + (i + 1)).gameObject;
                go.gameObject.AddComponent<UILink>();
                BY_MinerTools.AddClick(go, OnClick);
                list_IntoProp.Add(go);
            }

            BY_MinerTools.AddClick(btn_start, OnClick);
            BY_MinerTools.AddClick(btn_MainClose, OnClick);
            BY_MinerTools.AddClick(btn_buy, OnClick);
            BY_MinerTools.AddClick(btn_close, OnClick);

            // Runs once per Awake, after lb_Title has been found.
            LabReadMoreFormLib();
        }
        /// <summary>
        /// Hides the panel, the confirm panel and all pooled items, and returns the map to its map
        /// state. Slot contents are left as they are; CloseUI empties them through
        /// ClearIntoPropList.
        /// </summary>
        public override void HideUI()
        {
            base.HideUI();
            base.gameObject.SetActive(false);
            panel_buyConfirm.gameObject.SetActive(false);

            UI_MinerMap.self.curMapState = UI_MinerMap.MapState.MAPSTATE_MAP;
            
            if (list_choiceProp != null)
            {
                for (int i = 0; i < list_choiceProp.Count; i++)
                {
                    list_choiceProp[i].SetActive(false);
                }
            }
            if (list_storeProp != null)
            {
                for (int i = 0; i < list_storeProp.Count; i++)
                {
                    list_storeProp[i].SetActive(false);
                }
            }
        }
        public override void DestroyUI()
        {
            base.DestroyUI();
			self = null;
        }

        protected override void OnClick(GameObject go)
        {
            // While the entry effect is visible or a fly/fade tween is pending, every click is
            // dropped, which keeps slot contents from changing under a running tween.
            if (eff_tili.gameObject.activeSelf || isPlayFadeOutAni || isPlayFlyAni)
            {
                return;
            }

            if (go == btn_MainClose)
            {
                UI_MinerMap.self.exitCopymapBtn.gameObject.SetActive(true);
                CloseUI();
            }
            else if (go == btn_start)
            {
                // If the level's energy cost is more than the stored energy, an alert is shown
                // whose callback opens energy purchase. Otherwise only the enter request is sent;
                // EffPlay_EnterScene and SendEnterToSceneFail are the public entry points for its
                // outcome.
                if (UI_MinerMap.self.levelManage.curLevel.consumeEnergy > BY_GoldenMinerData.m_MinerEnergy)
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_581"), null, CallBack_AlertBuyEnergy, true, null, 0, null, true);
                    return;
                }
                BY_MinerNetSender.SendMinerEnterRound(UI_MinerMap.self.levelManage.curLevel.levelNum);
            }
            else if (go == btn_buy)
            {
                // price[0] selects the currency and price[1] is the amount: 1 is checked against
                // _m_iIntegral and 2 against coupon. Any other currency code skips the balance
                // check and goes straight to the request.
                MinerStoreData minerStoreData = curStoreProp.GetComponent<UILink>().BY_MinerStoreProp;

                if (minerStoreData.price[0] == 1)
                {
                    if (lobbyPlayerNode._m_iIntegral < minerStoreData.price[1])
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_101"), null, CallBack_AlertBuyDiamond, true, null, 0, null, false);
                        return;
                    }
                }
                else if (minerStoreData.price[0] == 2)
                {
                    if (lobbyPlayerNode.coupon < minerStoreData.price[1])
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_071"), null, CallBack_AlertBuyCoupon, false, CallBack_AlertCancel, 0, null, false);
                        return;
                    }
                }

                // The item being bought is stored on the shared map object before the request is
                // sent, so it is there when the reply is handled.
                UI_MinerMap.self.sendStoreData = minerStoreData;
                BY_MinerNetSender.SendMinerBuyItem(minerStoreData.num);
            }
            else if (go == btn_close)
            {
                panel_buyConfirm.gameObject.SetActive(false);
            }

            // A click on an owned prop first looks for a slot that already holds the same goods
            // number, and if one is found it takes the prop back out. Otherwise the prop goes into
            // the first empty slot. When all three slots are full and none holds this prop, only
            // the note text changes.
            if (go.name.StartsWith("choiceProp_"))
            {
                curClickProp = go;
                BY_MinerGoodsBase goods = go.GetComponent<UILink>().BY_MinerGoodsBase;
                if(goods != null)
                {
                    lb_prop_note.text = TextLib.GetText(goods.m_GoodsNote);
                }
                bool isSuccess = false;
                for (int i = 0; i < list_IntoProp.Count; i++)
                {
                    UILink link = list_IntoProp[i].GetComponent<UILink>();
                    if (link.BY_MinerGoodsBase != null
                        && link.BY_MinerGoodsBase.m_GoodsNum == goods.m_GoodsNum)
                    {
                        // Taking the prop back out: the tick is removed and the label goes back to
                        // the full owned count, for example 5.
                        go.transform.FindChild("spr_tick").gameObject.SetActive(false);
                        UILink clickLink = go.GetComponent<UILink>();
                        UILabel lab_count = go.transform.FindChild("lb_count").GetComponent<UILabel>();
                        lab_count.text = clickLink.BY_MinerGoodsBase.m_GoodsCount.ToString();

                        (link.BY_MinerGoodsBase as BY_MinerPropGoods).isPlayFadeOutAni = true;
                        TweenAlpha tween = list_IntoProp[i].transform.GetComponent<TweenAlpha>();
                        tween.PlayForward();
                        Invoke("PlayFadeOutOver", tween.duration);
                        isPlayFadeOutAni = true;
                        isSuccess = true;
                        break;
                    }
                }
                if(!isSuccess)
                {
                    for (int i = 0; i < list_IntoProp.Count; i++)
                    {
                        UILink link = list_IntoProp[i].GetComponent<UILink>();
                        if (link.BY_MinerGoodsBase == null)
                        {
                            go.transform.FindChild("spr_tick").gameObject.SetActive(true);
                            UILink clickLink = go.GetComponent<UILink>();
                            Transform trans_start = go.transform.FindChild("spr_icon").transform;
                            UILabel lab_count = go.transform.FindChild("lb_count").GetComponent<UILabel>();
                            // The label shows the owned count minus the one placed, so 5 owned
                            // shows "4".
                            lab_count.text = (clickLink.BY_MinerGoodsBase.m_GoodsCount - 1).ToString();

                            // The slot is assigned right after the fly starts, so any later search
                            // already sees it as occupied. It stays hidden until
                            // PlayIntoPropFlyOver calls SetIntoPropShow.
                            PlayIntoPropFlyAni(trans_start, list_IntoProp[i].transform);
                            

                            // The slot gets its own goods object built from the goods number
                            // instead of sharing the owned item's object.
                            BY_MinerPropGoods minerGoods = new BY_MinerPropGoods(goods.m_GoodsNum);
                            link.BY_MinerGoodsBase = minerGoods;

                            isSuccess = true;
                            break;
                        }
                    }
                }
            }
            else if (go.name.StartsWith("storeProp_"))
            {
                UILink link = go.transform.GetComponent<UILink>();

                // Only Type_Prop entries refill the confirm panel; for any other type the panel
                // opens with whatever it showed last. price[0] picks the currency icon, and
                // includeItemsArr[1] is shown as the quantity, for example "x3".
                if (link.BY_MinerStoreProp.type == BY_MinerStoreItem.StoreType.Type_Prop)
                {
                    PicLib.SetUISpriteByNum(spr_MoneyIcon, Happy_BuYu.GlobalVO.BY_PropManage.GetPropIconName(link.BY_MinerStoreProp.price[0]), true);
                    PicLib.SetUISpriteByNum(spr_propIcon, link.BY_MinerStoreProp.icon, true);

                    Vector3 scale = Vector3.one;
                    scale.x = scale.y = 0.5f;
                    spr_propIcon.transform.localScale = scale;

                    lb_MoneyCount.text = link.BY_MinerStoreProp.price[1].ToString();
                    lb_ConfirmPropNote.text = TextLib.GetText(link.BY_MinerStoreProp.note);
                    lb_prop_note.text = TextLib.GetText(link.BY_MinerStoreProp.note);
                    lb_propCount.text = "x" + link.BY_MinerStoreProp.includeItemsArr[1];
                }

                // Remembered here because the btn_buy branch reads the store data from this
                // object.
                curStoreProp = go;

                panel_buyConfirm.gameObject.SetActive(true);
            }
            else if (go.name.StartsWith("spr_IntoProp"))
            {
                // A click on a filled slot finds the owned item with the same goods number,
                // removes its tick, restores its count and fades the slot out. isHaveProp is set
                // whenever the slot held goods, even if no owned item matched.
                bool isHaveProp = false;
                UILink clickLnk = go.transform.GetComponent<UILink>();
                if (clickLnk.BY_MinerGoodsBase != null)
                {
                    for (int i = 0; i < list_choiceProp.Count; i++)
                    {
                        UILink choiceLink = list_choiceProp[i].GetComponent<UILink>();
                        if (choiceLink.BY_MinerGoodsBase != null
                            && clickLnk.BY_MinerGoodsBase.m_GoodsNum == choiceLink.BY_MinerGoodsBase.m_GoodsNum)
                        {
                            list_choiceProp[i].transform.FindChild("spr_tick").gameObject.SetActive(false);
                            UILabel lab_count = list_choiceProp[i].transform.FindChild("lb_count").GetComponent<UILabel>();
                            lab_count.text = choiceLink.BY_MinerGoodsBase.m_GoodsCount.ToString();

                            (clickLnk.BY_MinerGoodsBase as BY_MinerPropGoods).isPlayFadeOutAni = true;
                            TweenAlpha tween = go.transform.GetComponent<TweenAlpha>();
                            tween.PlayForward();
                            Invoke("PlayFadeOutOver", tween.duration);
                            isPlayFadeOutAni = true;
                        }
                    }
                    isHaveProp = true;
                }
                
                if (isHaveProp)
                {
                    // The clicked slot still holds its goods at this point, so this sort keeps it
                    // in place; PlayFadeOutOver sorts again once the slot is empty.
                    // OrderByDescending is stable, so [A, empty, B] becomes [A, B, empty].
                    list_IntoProp = list_IntoProp.OrderByDescending(a => GetSortValue(a)).ToList();
                    SetIntoPropShow();
                }

            }
        }

        public void CloseUI()
        {
            // Slots are emptied and the ticks reset before the manager hides the panel.
            self.ClearIntoPropList();
            Happy_BuYu.GlobalVO.UIManager.HideUI("194");
        }

        //激活物品
        private void ActiveGameObject()
        {
            // Hiding the effect lets clicks through the OnClick guard. The item grid is built
            // before the slot row because ResetChoicPropShow reads the slots.
            eff_tili.gameObject.SetActive(false);         
            InitChoicePropShow();
            SetIntoPropShow();

            // The tip text is split on '|' and joined with newlines, so "a|b|c" becomes three
            // lines. A null or empty split leaves the label empty.
            List<string> str_wordList = Sdk.Tools.SplitToStrArr(TextLib.GetText("alert_333"), '|');
            string str_Words = string.Empty;
            if(str_wordList != null && str_wordList.Count > 0)
            {
                str_Words = str_wordList[0];
                for (int i = 1; i < str_wordList.Count; i++)
                {
                    str_Words += "\n" + str_wordList[i];
                }
            }

            // The default note comes from the first owned item and, only when no owned items
            // exist, from the first store item.
            if(list_choiceProp.Count > 0 && list_choiceProp[0] != null)
            {
                UILink link = list_choiceProp[0].transform.GetComponent<UILink>();
                if (link.BY_MinerGoodsBase != null)
                {
                    lb_prop_note.text = TextLib.GetText(link.BY_MinerGoodsBase.m_GoodsNote);
                }
            }
            else if(list_storeProp.Count > 0 && list_storeProp[0] != null)
            {
                UILink link = list_storeProp[0].transform.GetComponent<UILink>();
                if (link.BY_MinerStoreProp != null)
                {
                    lb_prop_note.text = TextLib.GetText(link.BY_MinerStoreProp.note);
                }
            }

            lb_IntoPropTips.text = str_Words;
            lb_ConsumeEnergy.text = UI_MinerMap.self.levelManage.curLevel.consumeEnergy.ToString();
            // The "as" cast gives null when the current player is not a BY_LbPlayerNode.
            lobbyPlayerNode = PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode;

            gameObject.SetActive(true);  
        }

        /// <summary>
        /// Each static callback reaches the instance through self, opens the matching purchase UI
        /// and closes the confirm panel.
        /// </summary>
        private static void CallBack_AlertBuyCoupon()
        {
            UI_Pay.OpenUI("103");
            self.panel_buyConfirm.gameObject.SetActive(false);
        }

        private static void CallBack_AlertBuyDiamond()
        {
            UI_Pay.OpenUI("102");
            self.panel_buyConfirm.gameObject.SetActive(false);
        }

        private static void CallBack_AlertBuyEnergy()
        {
            UIManager.OpenUI("191");
            self.panel_buyConfirm.gameObject.SetActive(false);
        }

        private static void CallBack_AlertCancel()
        {
            
        }

        //播放体力效果
        public void EffPlay_EnterScene()
        {
            // The visible effect also blocks clicks for the two seconds before Invoke_EnterScene
            // runs.
            eff_tili.gameObject.SetActive(true);
			MusicManage.PlayMusicByNum("goldheart");
			if (UI_MinerEnergy.self != null)
			{
				UI_MinerEnergy.self.SetBeforehandEnergy();
			}
            Invoke("Invoke_EnterScene", 2.0f);
        }
        void Invoke_EnterScene()
        {
            UI_MinerEnergy.self.StopTiLiTime();
            // The level's energy cost is taken from the locally stored energy only when the
            // delayed step runs.
            BY_GoldenMinerData.m_MinerEnergy -= UI_MinerMap.self.levelManage.curLevel.consumeEnergy;
            UIManager.OpenUI("169");
        }
        public void SendEnterToSceneFail()
        {
            // Hiding the effect lets clicks through again, and the energy timer starts again.
            eff_tili.gameObject.SetActive(false);
            UI_MinerEnergy.self.StartTiLiTime();
        }
        //获取进入列表
        public List<GameObject> GetIntoPropList()
        {
            // Returns the current list object. Sorting replaces the field with a new list, so a
            // reference a caller keeps does not follow later reorders.
            return list_IntoProp;
        }
        //清空进入列表
        public void ClearIntoPropList()
        {
            // Empties and hides every slot, then puts each owned item back to showing its count
            // with no tick and no plus. The count text itself is not rewritten here.
            for (int i = 0; i < list_IntoProp.Count; i++)
            {
                list_IntoProp[i].gameObject.SetActive(false);
                UILink link = list_IntoProp[i].GetComponent<UILink>();
                if (link.BY_MinerGoodsBase != null)
                {
                    link.BY_MinerGoodsBase = null;
                }
            }

            for (int i = 0; i < list_choiceProp.Count; i++)
            {
                list_choiceProp[i].transform.FindChild("spr_plus").gameObject.SetActive(false);
                list_choiceProp[i].transform.FindChild("lb_count").gameObject.SetActive(true);
                list_choiceProp[i].transform.FindChild("spr_tick").gameObject.SetActive(false);
			}
		}

        /// <summary>
        /// Empties every slot holding this goods number without hiding it or redoing the layout;
        /// the change shows on the next SetIntoPropShow.
        /// </summary>
        public void RemoveIntoPropByNum(int num)
        {
            for (int i = 0; i < list_IntoProp.Count; i++)
            {
                UILink link = list_IntoProp[i].GetComponent<UILink>();
                if (link.BY_MinerGoodsBase != null && link.BY_MinerGoodsBase.m_GoodsNum == num)
                {
                    link.BY_MinerGoodsBase = null;
                }
            }
        }

        /// <summary>
        /// Filled slots score 5000 and empty ones 0; only this relative order matters to the
        /// descending sort.
        /// </summary>
        public static int GetSortValue(GameObject go)
        {
            int sortValue = 0;
            if (go.gameObject.GetComponent<UILink>().BY_MinerGoodsBase != null)
            {
                sortValue += 5000;
            }
            return sortValue;
        }
        /// <summary>
        /// When an active slot holds this item's goods, the tick is restored and the label shows
        /// the owned count minus the slot's count, for example 5 - 1 = "4". Only the first match is
        /// used, and inactive slots are skipped.
        /// </summary>
        private void ResetChoicPropShow(GameObject go)
        {
            BY_MinerGoodsBase goods = go.GetComponent<UILink>().BY_MinerGoodsBase;
            for (int i = 0; i < list_IntoProp.Count; i++)
            {
                if(list_IntoProp[i].activeSelf)
                {
                    BY_MinerGoodsBase goods_into = list_IntoProp[i].GetComponent<UILink>().BY_MinerGoodsBase;
                    if(goods_into != null && goods.m_GoodsNum == goods_into.m_GoodsNum)
                    {
                        go.transform.FindChild("spr_tick").gameObject.SetActive(true);
                        UILabel lab_count = go.transform.FindChild("lb_count").GetComponent<UILabel>();
                        lab_count.text = (goods.m_GoodsCount - goods_into.m_GoodsCount).ToString();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Works in three passes. Owned props with a count above zero fill pooled choice items in
        /// order. Store props whose item (includeItemsArr[0]) is not owned follow them in the grid.
        /// Last, any pooled store item whose item is now owned is hidden. index is the shared grid
        /// position of both kinds, so store items continue right after owned ones.
        /// </summary>
        public void InitChoicePropShow()
        {
            List<BY_MinerGoodsBase> list_Goods = UI_MinerMap.self.goodsManage.GetSingeTypeGoodsListByType(BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP);
            GameObject go = null;
            int index = 0;
			if (list_Goods != null)
			{
				for (int i = 0; i < list_Goods.Count; i++)
				{
					if (list_Goods[i].m_GoodsCount > 0)
					{
						if (index < list_choiceProp.Count)
						{
							Debug.Log("UI_MinerChoiceProp 之前index = " + index);
							SetSingleActiveProp(index, list_Goods[i]);
							index++;
						}
						else
						{
							go = Tools.Instantiate(choiceProp_clone, trans_choicePropParent,
								Vector3.zero, Vector3.one);
							// The name is set only when the item is created, and OnClick checks
							// only its prefix.
							go.name = "choiceProp_" + i;
							UILink link = go.AddComponent<UILink>();
							BY_MinerTools.AddClick(go, OnClick);
							list_choiceProp.Add(go);
							Debug.Log("UI_MinerChoiceProp 之前index = " + index);
							SetSingleActiveProp(index, list_Goods[i]);
							index++;
						}
					}
				}
			}

            List<MinerStoreData> list_data = BY_GoldenMinerData.GetStoreDataByType(BY_MinerStoreItem.StoreType.Type_Prop);
            Debug.Log("UI_MinerChoiceProp 当前index = " + index);
            int storeIndex = 0;
            for (int i = 0; i < list_data.Count; i++)
            {
                if (list_data[i].type == BY_MinerStoreItem.StoreType.Type_Prop)
                {
                    int id = list_data[i].includeItemsArr[0];
                    //只显示没有拥有过的道具
                    bool isShowData = false;
					if (list_Goods != null)
					{
						for (int j = 0; j < list_Goods.Count; j++)
						{
							if (id == list_Goods[j].m_GoodsNum && list_Goods[j].m_GoodsCount > 0)
							{
								isShowData = true;
							}
						}
					}
                    if (!isShowData)
                    {
                        // showType[0] == 1 always shows the entry. With 2 it depends on the level:
                        // [2, 5] shows it only from level 6 on.
                        if (list_data[i].showType[0] == 1
                            || (list_data[i].showType[0] == 2 && UI_MinerMap.self.levelManage.curLevel.levelNum > list_data[i].showType[1]))
                        {
                            if (storeIndex < list_storeProp.Count)
                            {
                                Debug.Log("UI_MinerChoiceProp 1111111当前index = " + index + "  storeIndex = " + storeIndex);
                                SetSingleStoreProp(storeIndex, index, list_data[i]);
                                index++;
                            }
                            else
                            {
                                go = Tools.Instantiate(choiceProp_clone, trans_choicePropParent,
                                    Vector3.zero, Vector3.one);
                                go.name = "storeProp_" + i;
                                UILink link = go.AddComponent<UILink>();
                                BY_MinerTools.AddClick(go, OnClick);
                                list_storeProp.Add(go);
                                Debug.Log("UI_MinerChoiceProp 22222当前index = " + index + "  storeIndex = " + storeIndex);
                                SetSingleStoreProp(storeIndex, index, list_data[i]);
                                index++;
                            }
                            storeIndex++;
                        }
                    }
                }
            }

			// This also catches store items left over from earlier showings whose item has since
			// been bought.
			if (list_Goods != null)
			{
				for (int i = 0; i < list_Goods.Count; i++)
				{
					if (list_Goods[i].m_GoodsCount > 0)
					{
						for (int j = 0; j < list_storeProp.Count; j++)
						{
							if (list_storeProp[j].GetComponent<UILink>().BY_MinerStoreProp != null
								&& list_storeProp[j].GetComponent<UILink>().BY_MinerStoreProp.includeItemsArr[0] == list_Goods[i].m_GoodsNum)
							{
								list_storeProp[j].SetActive(false);
							}
						}
					}
				}
			}
		}
        //设置一个商品激活显示
        private void SetSingleActiveProp(int index, BY_MinerGoodsBase goods)
        {
            Vector3 pos = Vector3.zero;
            // The grid has four columns 140 apart from x = -217 and rows 130 apart downward from y
            // = 90; index 5 lands at (-77, -40).
            pos.x = -217 + index % 4 * 140;
            pos.y = 90 + index / 4 * -130;
            list_choiceProp[index].transform.localPosition = pos;

            list_choiceProp[index].GetComponent<UILink>().BY_MinerGoodsBase = goods;

            UISprite spr_icon = list_choiceProp[index].transform.FindChild("spr_icon").GetComponent<UISprite>();
            UISprite spr_flyIcon = list_choiceProp[index].transform.FindChild("spr_flyIcon").GetComponent<UISprite>();

            PicLib.SetUISpriteByNum(spr_icon, goods.m_GoodsIcon, true);
            PicLib.SetUISpriteByNum(spr_flyIcon, goods.m_GoodsIcon, true);


            UILabel lab_count = list_choiceProp[index].transform.FindChild("lb_count").GetComponent<UILabel>();

            list_choiceProp[index].transform.FindChild("spr_tick").gameObject.SetActive(false);
            list_choiceProp[index].transform.FindChild("spr_plus").gameObject.SetActive(false);
            lab_count.gameObject.SetActive(true);
            lab_count.text = goods.m_GoodsCount.ToString();

            list_choiceProp[index].SetActive(true);

            // Must run after the goods are assigned above; it puts back the tick and remaining
            // count of a prop already in a slot.
            ResetChoicPropShow(list_choiceProp[index]);
        }

        //设置一个商店道具显示
        private void SetSingleStoreProp(int index, int sortIndex, MinerStoreData data)
        {
            // index is the position in the store pool and sortIndex the shared grid position, so
            // store items line up after the owned ones.
            Vector3 pos = Vector3.zero;
            pos.x = -217 + sortIndex % 4 * 140;
            pos.y = 90 + sortIndex / 4 * -130;
            list_storeProp[index].transform.localPosition = pos;

            list_storeProp[index].GetComponent<UILink>().BY_MinerStoreProp = data;

            list_storeProp[index].transform.FindChild("spr_tick").gameObject.SetActive(false);
            // Store items show the plus sign in place of a count.
            list_storeProp[index].transform.FindChild("spr_plus").gameObject.SetActive(true);
            list_storeProp[index].transform.FindChild("lb_count").gameObject.SetActive(false);

            UISprite spr_icon = list_storeProp[index].transform.FindChild("spr_icon").GetComponent<UISprite>();
            PicLib.SetUISpriteByNum(spr_icon, data.icon, true);

            list_storeProp[index].SetActive(true);
        }

        //排序并设置进入物品显示
        private void SortAndSetIntoPropShow()
        {
            // Used after a fade has emptied a slot, so the remaining filled slots move left.
            list_IntoProp = list_IntoProp.OrderByDescending(a => GetSortValue(a)).ToList();
            SetIntoPropShow();
        }

        //设置进入物体显示
        private void SetIntoPropShow()
        {
            // Slots go in one row at y = -230 with x = -140 + 90*i, giving -140, -50 and 40. Empty
            // slots are hidden; a filled one gets its icon at 0.7 scale and is shown unless its
            // goods are flagged as flying.
            for (int i = 0; i < list_IntoProp.Count; i++)
            {
                Vector3 pos = Vector3.zero;
                pos.x = -140 + i * 90;
                pos.y = -230;
                list_IntoProp[i].transform.localPosition = pos;

                
                UILink link = list_IntoProp[i].GetComponent<UILink>();
                if (link.BY_MinerGoodsBase == null)
                {
                    list_IntoProp[i].gameObject.SetActive(false);
                    continue;
                }
                UISprite spr = list_IntoProp[i].transform.GetComponent<UISprite>();
                PicLib.SetUISpriteByNum(spr, link.BY_MinerGoodsBase.m_GoodsIcon, true);

                pos = Vector3.one;
                pos.x = pos.y = 0.7f;
                spr.transform.localScale = pos;

                if (!(link.BY_MinerGoodsBase as BY_MinerPropGoods).isPlayFlyAni)
                {
                    list_IntoProp[i].gameObject.SetActive(true);
                }
            }
        }

        //播放飞行动画
        private void PlayIntoPropFlyAni(Transform trans_start, Transform trans_target)
        {
            // Reads curClickProp, so OnClick has to set it before calling this.
            UILink link = curClickProp.GetComponent<UILink>();
            (link.BY_MinerGoodsBase as BY_MinerPropGoods).isPlayFlyAni = true;

            Transform flyTransform = curClickProp.transform.FindChild("spr_flyIcon");
            TweenPosition tweenPos = flyTransform.GetComponent<TweenPosition>();
            TweenScale tweenSca = flyTransform.GetComponent<TweenScale>();

            flyTransform.gameObject.SetActive(true);

            tweenPos.from = trans_start.localPosition;
            // The target is the slot's local position minus the clicked item's local position,
            // which gives an offset from the item for its spr_flyIcon child.
            tweenPos.to = trans_target.localPosition - curClickProp.transform.localPosition;

            tweenSca.from = trans_start.localScale;
            tweenSca.to = trans_target.localScale;

            tweenPos.PlayForward();
            tweenSca.PlayForward();

            isPlayFlyAni = true;

            // The callback is timed to the position tween's duration.
            Invoke("PlayIntoPropFlyOver", tweenPos.duration);

            MusicManage.PlayMusicByNum("goldui");
        }
        //播放飞行结束
        private void PlayIntoPropFlyOver()
        {
            // Finishes every owned item whose position tween has stopped and whose goods are
            // flagged as flying. It hides the fly icon, shows the slots, clears the flag and
            // rewinds both tweens so they can run again.
            for (int i = 0; i < list_choiceProp.Count; i++)
            {
                UILink link = list_choiceProp[i].GetComponent<UILink>();
                if (link != null && link.BY_MinerGoodsBase != null)
                {
                    Transform flyTransform = list_choiceProp[i].transform.FindChild("spr_flyIcon");
                    TweenPosition tweenPos = flyTransform.GetComponent<TweenPosition>();
                    if (!tweenPos.enabled && (link.BY_MinerGoodsBase as BY_MinerPropGoods).isPlayFlyAni)
                    {
                        TweenScale tweenSca = flyTransform.GetComponent<TweenScale>();
                        flyTransform.gameObject.SetActive(false);

                        SetIntoPropShow();

                        (link.BY_MinerGoodsBase as BY_MinerPropGoods).isPlayFlyAni = false;
                        tweenPos.ResetToBeginning();
                        tweenSca.ResetToBeginning();
                    }
                }

            }

            // The screen-wide flag is cleared even for items whose tween was still running, which
            // lets clicks through again.
            isPlayFlyAni = false;
        }

        //播放淡出动画结束
        private void PlayFadeOutOver()
        {
            // For each slot whose fade has stopped and whose goods are flagged, it clears the
            // flag, hides the slot, resets its alpha, rewinds the tween, empties the slot and
            // sorts the row again.
            for (int i = 0; i < list_IntoProp.Count; i++)
            {
                UILink link = list_IntoProp[i].GetComponent<UILink>();
                if (link != null && link.BY_MinerGoodsBase != null)
                {
                    TweenAlpha tween = list_IntoProp[i].GetComponent<TweenAlpha>();
                    if (!tween.enabled && (link.BY_MinerGoodsBase as BY_MinerPropGoods).isPlayFadeOutAni)
                    {
                        (link.BY_MinerGoodsBase as BY_MinerPropGoods).isPlayFadeOutAni = false;
                        list_IntoProp[i].gameObject.SetActive(false);

                        list_IntoProp[i].GetComponent<UISprite>().alpha = 255;
                        tween.ResetToBeginning();
                        link.BY_MinerGoodsBase = null;

                        SortAndSetIntoPropShow();
                    }
                }

            }

            isPlayFadeOutAni = false;
        }
        void LabReadMoreFormLib()
		{
            // When isReadFromLib is false, the title and start-button labels keep the text they
            // already have.
            if(!isReadFromLib)
            {
                return;
            }
			lb_Title.text = TextLib.GetText("alert_332");
			lab_start_libpub.text = TextLib.GetText("button_text_025");
        }
    }
}
