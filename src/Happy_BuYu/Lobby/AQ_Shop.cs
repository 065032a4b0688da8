/*
 * Drives the aquarium shop panel: three tabs (market, item, exchange) each show up to three goods
 * slots per page, filled from the matching AQ_ShopData list. ShowUI builds the slots and resets
 * the tab and page, and OnClick then routes paging, tab switches and per-slot buy, exchange or
 * info buttons. A buy or exchange is confirmed through an alert, sent with SendBuy or SendMerge,
 * and finished by HandleInfoRes or HandleInfoResMerge, which add the new fish to the aquarium. The
 * static isSending flag links these steps: it is set when a request goes out, cleared when the
 * reply is handled or error() is called, and while set OnClick ignores every button except close.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Happy_BuYu.GlobalVO;
using PokerCommon.Common;
using PokerCommon.Util;
using Sdk;
using Happy_BuYu.UITool;
using Happy_BuYu.Lobby;
using Happy_BuYu;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Shop panel built on BY_BasePanel; the static self reference lets other code reach the open
    /// instance, and it is cleared in DestroyUI.
    /// </summary>
    class AQ_Shop : BY_BasePanel
    {
        // ============定义
        private const string TAG = "AQ_Shop ";
        /// <summary>
        /// Tab indices; the first three also index btn_Arr, parentArr and spr_font_pub_sprArr, so
        /// their order must match those arrays.
        /// </summary>
        private const int t_market = 0;
        private const int t_item = 1;
        private const int t_exchange = 2;
        private const int t_pokedex = 3;
        /// <summary>
        /// Currency codes passed to GetBuyCountByType and sent as buyType; OnClick uses the
        /// literals 1, 2 and 6, which equal these values.
        /// </summary>
        private const int BUY_TYPE_DIAMOND = 1;  //diamond
        private const int BUY_TYPE_COUPON = 2;// red gem
        private const int BUY_TYPE_FISHCOIN = 6;
        // 窗口变量
        public UIButton close_btn;   //关闭按钮
        public UIButton btn_L_pub;
        public UIButton btn_L_market;
        public UIButton btn_L_item;
        public UIButton btn_L_exchange;
        public UISprite spr_font_pub;
        public UIButton btn_left;
        public UIButton btn_right;
        public UILabel lab_page;
        private Transform tf_parent_market;
        private GameObject spr_Goods_market_clone;
        private Transform tf_parent_exchange;
        private GameObject spr_Goods_exchange_clone;
        private Transform tf_parent_item;
        private GameObject spr_Goods_item_clone;
        // 菜单
        public UIButton[] btn_Arr = new UIButton[3];
        /// <summary>
        /// Sprite names for the highlighted tab label, in the same order as btn_Arr (market, item,
        /// exchange).
        /// </summary>
        private string[] spr_font_pub_sprArr = new string[]{
            "by_szx_jsb",
            "by_szx_djb",
            "by_szx_dhb"
        };
        // 分页
        public int onePage = 3;
        public int curPage = 1;
        public int maxPage = 1;
        /// <summary>
        /// Static, so the selected tab outlives a single panel instance; ShowUI resets it to market
        /// each time the panel opens.
        /// </summary>
        private static int type = t_market;
        //物品
        private int[] goodsPosXArr = new int[] {-210,7,224 };
        private Transform[] parentArr = new Transform[3];
        private GameObject[] spr_Goods_marketArr = new GameObject[3];
        private GameObject[] spr_Goods_exchangeArr = new GameObject[3];
        private GameObject[] spr_Goods_itemArr = new GameObject[3];
        /// <summary>
        /// Entry count of the current tab's list, set by SetBottomPage and used by UpdatePage to
        /// hide slots past the end.
        /// </summary>
        private int total;
        /// <summary>
        /// Static request guard shared by the static send and handle methods and by the instance
        /// click handler.
        /// </summary>
        private static bool isSending = false;
        private static int sendBuyPos;//1-水箱，2-仓库
        private static int sendBuyType;//1-砖石，2-红宝石，6-金币
        /// <summary>
        /// Goods entry and currency picked by the last buy or exchange click, kept so the alert's
        /// confirm callback knows what to send.
        /// </summary>
        private AQ_ShopCof costShopCof;
        private int costType;
        // ===============继承函数
        public static AQ_Shop self = null;
        public override void Awake()
        {
            self = this;
            base.Awake();
        }
        public override void HideUI()
        {
            base.HideUI();
            base.gameObject.SetActive(false);
        }
        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }
        public override void ShowUI(System.Object objEx)//objEx 层级
        {
            base.ShowUI(objEx); // 设置层级，显示界面
            Sdk.Tools.SetUICloseBtnBoxCollider(close_btn);
            // Passing 0 plays the open transition; OnClick passes 1 with "HideUI" for the close
            // transition.
            PlayUIOpenVClose(0);
            isSending = false;

            // btn_Arr must be filled before RefreshBtn, which reads every entry.
            btn_Arr[0] = btn_L_market;
            btn_Arr[1] = btn_L_item;
            btn_Arr[2] = btn_L_exchange;
            RefreshBtn(t_market); // 先刷新菜单栏
            // 获取三个物品页面，与克隆物品
            tf_parent_market = this.transform.FindChild("tf_market");
            spr_Goods_market_clone = tf_parent_market.FindChild("spr_Goods").gameObject;
            tf_parent_item = this.transform.FindChild("tf_item");
            spr_Goods_item_clone = tf_parent_item.FindChild("spr_Goods").gameObject;
            tf_parent_exchange = this.transform.FindChild("tf_exchange");
            spr_Goods_exchange_clone = tf_parent_exchange.FindChild("spr_Goods").gameObject;
            // 组合为数组
            parentArr[0] = tf_parent_market;
            parentArr[1] = tf_parent_item;
            parentArr[2] = tf_parent_exchange;
            // 克隆3物品 
            for (int i = 0; i < spr_Goods_marketArr.Length; i++)
            {
                Vector3 v3_go = new Vector3();
                v3_go.x = goodsPosXArr[i]; //-210, 7, 224
                v3_go.y = 59;
                v3_go.z = 0;//
                // Slots are only cloned while the array entry is null, so reopening the panel on
                // the same instance reuses the existing clones and only resets them to inactive.
                if (spr_Goods_marketArr[i] == null)
                {
                    spr_Goods_marketArr[i] = Sdk.Tools.Instantiate(spr_Goods_market_clone,parentArr[t_market],v3_go, Vector3.one);
                }
                if (spr_Goods_itemArr[i] == null)
                {
                    spr_Goods_itemArr[i] = Sdk.Tools.Instantiate(spr_Goods_item_clone,parentArr[t_item],v3_go, Vector3.one);
                }
                if (spr_Goods_exchangeArr[i] == null)
                {
                    spr_Goods_exchangeArr[i] = Sdk.Tools.Instantiate(spr_Goods_exchange_clone,parentArr[t_exchange],v3_go, Vector3.one); 
                }
                spr_Goods_marketArr[i].SetActive(false);
                spr_Goods_itemArr[i].SetActive(false);
                spr_Goods_exchangeArr[i].SetActive(false);
            }
            // The templates are hidden after cloning so only the positioned clones can appear.
            spr_Goods_market_clone.SetActive(false);
            spr_Goods_item_clone.SetActive(false);
            spr_Goods_exchange_clone.SetActive(false);

            // SetBottomPage and UpdatePage both read type, so it must be set before they run.
            type = t_market;
            SetBottomPage();
            UpdatePage();
            base.gameObject.SetActive(true);
        }
        /// <summary>
        /// Static hook that clears the request guard so the shop accepts clicks again when a
        /// request will not be answered by one of the handle methods.
        /// </summary>
        public static void error()
        {
            isSending = false;
        }
        
        // ==========自己函数
        private void RefreshBtn(int type) // 刷新菜单栏按钮
        {
            for (int i = 0; i < btn_Arr.Length; i++)
            {
                if (i == type)
                {
                    btn_Arr[i].gameObject.SetActive(false);
                    btn_L_pub.transform.localPosition =
                    new Vector3(btn_L_pub.transform.localPosition.x,
                                btn_Arr[i].transform.localPosition.y - 33f,
                                btn_L_pub.transform.localPosition.z);
                    spr_font_pub.spriteName = spr_font_pub_sprArr[i];
                    spr_font_pub.MakePixelPerfect();
                }
                else
                {
                    btn_Arr[i].gameObject.SetActive(true);
                }
            }
        }

        private void UpdatePage()  // 更新标签页
        {
            // Shows only the page whose index equals type; with type 3 every page is hidden,
            // because parentArr holds just three pages.
            for (int i = 0; i < parentArr.Length; i++)
            {
                if (i == type)
                {
                    parentArr[i].gameObject.SetActive(true);
                }
                else
                {
                    parentArr[i].gameObject.SetActive(false);
                }
            }
            // now page is curPage, refresh it
            List<AQ_ShopCof> TempList = null;
            GameObject[] spr_Goods_ItemArr = null;
            // Picks the data list and slot array for the tab; for type 3 only the pokedex list is
            // chosen and the slot array stays null, so the slot loop below is skipped.
            if (type == t_market)
            {
                spr_Goods_ItemArr = spr_Goods_marketArr;
                TempList = AQ_ShopData.m_lisShopFish;
            }
            else if (type == t_item)
            {
                TempList = AQ_ShopData.m_lisShopItem;
                spr_Goods_ItemArr = spr_Goods_itemArr;
            }
            else if (type == t_exchange)
            {
                TempList = AQ_ShopData.m_lisShopExchange;
                spr_Goods_ItemArr = spr_Goods_exchangeArr;
            }
            else
            {
                TempList = AQ_ShopData.m_lisShopPokedex;
            }
            lab_page.text = curPage + "/" + maxPage;
            if (spr_Goods_ItemArr != null)
            {
                for (int j = 0; j < spr_Goods_ItemArr.Length; j++)
                {
                    // Maps a slot to a list index; for example, with onePage 3 on page 2, slot 0
                    // reads index 3 and slot 2 reads index 5.
                    int k = (curPage - 1) * onePage + j;
                    // Slots at or past total are hidden, so a last page with one entry shows one
                    // slot.
                    if (k < total)
                    {
                        AQ_ShopCof shopCof = TempList[k];
                        // The same fish config lookup by itemNum serves all tabs; each RefreshOne
                        // method takes the slot, the shop entry and that fish config.
                        AQ_FishCof fishCof = AQ_FishData.GetAQ_FishCofByNum(shopCof.itemNum);
                        Transform spr_Goods_tm = spr_Goods_ItemArr[j].transform;
                        if (type == t_market)
                        {
                            RefreshOne_market(spr_Goods_tm, shopCof, fishCof);
                        }
                        else if (type == t_item)
                        {
                            RefreshOne_item(spr_Goods_tm, shopCof, fishCof);
                        }
                        else if (type == t_exchange)
                        {
                            RefreshOne_exchange(spr_Goods_tm, shopCof, fishCof);
                        }
                        spr_Goods_ItemArr[j].SetActive(true);
                    }
                    else
                    {
                        spr_Goods_ItemArr[j].SetActive(false);
                    }
                }
            }
        }

        private void RefreshOne_market(Transform tm,AQ_ShopCof shopCof,AQ_FishCof fishCof)
        {
            UISprite spr_icon = tm.FindChild("spr_icon").GetComponent<UISprite>();
            UILabel lab_name = tm.FindChild("lab_name").GetComponent<UILabel>();
            // red gem,diamond,fishcoin
            GameObject btn_coupon = tm.FindChild("spr_down/btn_coupon").gameObject;
            UILabel btn_coupon_count = tm.FindChild("spr_down/btn_coupon/lab_count").GetComponent<UILabel>();
            GameObject btn_diamond = tm.FindChild("spr_down/btn_diamond").gameObject;
            UILabel btn_diamond_count = tm.FindChild("spr_down/btn_diamond/lab_count").GetComponent<UILabel>();
            GameObject btn_fishcoin = tm.FindChild("spr_down/btn_fishcoin").gameObject;
            UILabel btn_fishcoin_count = tm.FindChild("spr_down/btn_fishcoin/lab_count").GetComponent<UILabel>();
            GameObject btn_or = tm.FindChild("spr_down/spr_or").gameObject;
            GameObject btn_info = tm.FindChild("btn_info").gameObject;

            //icon, name
            GameTools.SetPicUISprite(spr_icon, fishCof.GetFishIconName());
            lab_name.text = fishCof.GetFishName();

            //cost
            btn_coupon.SetActive(false);
            btn_diamond.SetActive(false);
            btn_fishcoin.SetActive(false);

            // Each shown currency button takes the next row, starting at y -129 and stepping down
            // 70, in the order coupon, diamond, fishcoin.
            Vector3 v3_cost = new Vector3();
            v3_cost.x = 2;
            v3_cost.y = -129;
            v3_cost.z = 0;
            int cost = shopCof.GetBuyCountByType(BUY_TYPE_COUPON); //判断分别用红钻，钻石，金币购买，cost = use which to buy

            if (cost > 0) // first cost
            {
                btn_coupon_count.text = cost.ToString();
                btn_coupon.SetActive(true);
                btn_coupon.transform.localPosition = v3_cost;
                v3_cost.y -= 70;
            }
            cost = shopCof.GetBuyCountByType(BUY_TYPE_DIAMOND);//判断分别用红钻，钻石，金币购买，cost = use which to buy
            if (cost > 0) // second cost
            {
                btn_diamond_count.text = cost.ToString();
                btn_diamond.SetActive(true);
                btn_diamond.transform.localPosition = v3_cost;
                v3_cost.y -= 70;
            }

            cost = shopCof.GetBuyCountByType(BUY_TYPE_FISHCOIN);//判断分别用红钻，钻石，金币购买，cost = use which to buy
            if (cost > 0)
            {
                btn_fishcoin_count.text = cost.ToString();
                btn_fishcoin.SetActive(true);
                btn_fishcoin.transform.localPosition = v3_cost;
                v3_cost.y -= 70;
            }

            // The "or" marker shows only when at least two buttons were placed: after one button y
            // is -199, which is not below -199, and after two it is -269.
            bool spr_or_IsActive = (v3_cost.y < -129 - 70f);
            btn_or.SetActive(spr_or_IsActive);
            // AddClick is called on every slot refresh, including buttons that stay hidden.
            AddClick(btn_coupon);
            AddClick(btn_diamond);
            AddClick(btn_fishcoin);
            AddClick(btn_info);

            // The shop entry keeps references to this slot's buttons, which OnClick compares
            // against the clicked object to tell which action was chosen.
            shopCof.btn_coupon = btn_coupon;
            shopCof.btn_diamond = btn_diamond;
            shopCof.btn_fishcoin = btn_fishcoin;
            shopCof.btn_info = btn_info;
            Link link = tm.gameObject.GetComponent<Link>();
            if (link == null)
            {
                link = tm.gameObject.AddComponent<Link>();
            }
            // The Link component carries the shop entry from this refresh to OnClick, which reads
            // it back from each active slot.
            link.LinkObject = shopCof;

        }
        private void RefreshOne_item(Transform tm, AQ_ShopCof shopCof, AQ_FishCof fishCof)
        {
            //do nothing
        }
        private void RefreshOne_exchange(Transform tm, AQ_ShopCof shopCof, AQ_FishCof fishCof)
        {
            UISprite spr_icon = tm.FindChild("spr_icon").GetComponent<UISprite>();
            UILabel lab_name = tm.FindChild("lab_name").GetComponent<UILabel>();
            GameObject btn_exchange = tm.FindChild("spr_down/btn_exchange").gameObject;
            UILabel btn_exchange_score = tm.FindChild("spr_down/lab_score").GetComponent<UILabel>();
            UILabel btn_exchange_fishcoin = tm.FindChild("spr_down/spr_fishcoin/lab_fishcoin").GetComponent<UILabel>();
            UILabel btn_exchange_cardCount = tm.FindChild("spr_down/lab_cardCount").GetComponent<UILabel>();
            GameObject btn_info = tm.FindChild("btn_info").gameObject;
            //set icon , name
            GameTools.SetPicUISprite(spr_icon, fishCof.GetFishIconName());
            lab_name.text = fishCof.GetFishName();
            //set exp fishcoin text
            btn_exchange_score.text = fishCof.productionExp + "积分";
            btn_exchange_fishcoin.text = fishCof.productionFishCoin.ToString();
            //set exchange card 
            int propNum = shopCof.cardList[0];
            int cost = shopCof.cardList[1];
            int cur = 0;
            BY_LbPlayerNode pData = GDUtil.myPlay as BY_LbPlayerNode;
            // A prop the player does not hold, or a null entry, counts as 0; for example, 2 held
            // against 5 needed shows "2/5".
            if (pData.m_dicUserProp.ContainsKey(propNum))
            {
                PokerCommon.Model.Msg.PropInfoDef prop = pData.m_dicUserProp[propNum];
                if (prop != null)
                {
                    cur = prop.iPropNum;
                }
            }
            btn_exchange_cardCount.text = cur.ToString() + "/" + cost.ToString();
            CPrint.printError("num=" + fishCof.num);
            CPrint.printError("productionExp=" + fishCof.productionExp);
            CPrint.printError("productionFishCoin=" + fishCof.productionFishCoin);
            //set click event
            AddClick(btn_exchange);
            AddClick(btn_info);
            //set link
            shopCof.btn_exchange = btn_exchange;
            shopCof.btn_info = btn_info;

            Link link = tm.gameObject.GetComponent<Link>();
            if (link == null)
            {
                link = tm.gameObject.AddComponent<Link>();
            }
            link.LinkObject = shopCof;
        }

        // 设置点击事件 右边的按钮，标签页
        private void SetBottomPage()
        {
            List<AQ_ShopCof> TempList = null;
            if (type == t_market)
            {
                TempList = AQ_ShopData.m_lisShopFish;
            }
            else if (type == t_item)
            {
                TempList = AQ_ShopData.m_lisShopItem;
            }
            else if (type == t_exchange)
            {
                TempList = AQ_ShopData.m_lisShopExchange;
            }
            else
            {
                TempList = AQ_ShopData.m_lisShopPokedex;
            }
            total = TempList.Count;

            if (total % onePage == 0)
            {
                maxPage = total / onePage;
            }
            else
            {
                maxPage = total / onePage + 1;
            }
            curPage = 1;
        }

        // ========点击按钮需要做的事情=========
        protected override void OnClick(GameObject go) // 点击事件处理
        {
            CPrint.printWarning(TAG + " _OnClick_go.name=" + go.name + ",isSending=" + isSending);
            // Close is tested before the isSending guard, so the panel can be closed while a
            // request is still pending.
            if (go == close_btn.gameObject)
            {
                PlayUIOpenVClose(1, "HideUI");
                return;
            }
            if (isSending == true)
            {
                return;
            }
            if (go == btn_left.gameObject)
            {
                // Paging is clamped to 1..maxPage; a click at either end returns without
                // refreshing.
                if (curPage <= 1)
                {
                    return;
                }
                curPage--;
                UpdatePage();
                return;
            }
            else if (go == btn_right.gameObject)
            {
                if (curPage >= maxPage)
                {
                    return;
                }
                curPage++;
                UpdatePage();
                return;
            }
            else
            {
                for (int i = 0; i < btn_Arr.Length; i++)
                {
                    if (go == btn_Arr[i].gameObject)
                    {
                        // Clicking the tab that is already selected does nothing, which keeps the
                        // current page.
                        if (i == type)
                        {
                            return;
                        }
                        // Switching tabs must run in this order: RefreshBtn redraws the menu,
                        // SetBottomPage recounts and resets to page 1, and UpdatePage draws the
                        // slots using that count.
                        type = i;
                        RefreshBtn(i); // 点击菜单按钮，刷新菜单
                        SetBottomPage();// 刷新标签页
                        UpdatePage(); // 刷新内容
                        return;
                    }
                }
            }

            AQ_ShopCof shopCof;
            BY_LbPlayerNode pData;
            Link link;
            // Slot buttons are matched by scanning active slots, reading each slot's linked shop
            // entry and comparing the clicked object with the buttons that entry stored; only the
            // market and exchange tabs handle slot clicks.
            if (type == t_market)
            {
                for (int i = 0; i < spr_Goods_marketArr.Length; i++)
                {
                    if (spr_Goods_marketArr[i].activeSelf == true)
                    {

                        link = spr_Goods_marketArr[i].GetComponent<Link>();
                        if (link != null)
                        {
                            shopCof = (AQ_ShopCof)(link.LinkObject);
                            // costShopCof is overwritten for every active linked slot in the scan,
                            // but the matching branch returns right away, so when a confirm alert
                            // opens it holds the clicked slot's entry.
                            costShopCof = shopCof;

                            pData = GDUtil.myPlay as BY_LbPlayerNode;
                            if (go == shopCof.btn_coupon)
                            {
                                costType = 2; // use red gem to buy
                                int costCount = shopCof.GetBuyCountByType(2); // get buy cost
                                // Each currency is checked against its own balance: coupon against
                                // pData.coupon, diamond against pData.m_iIntegral, fish coin
                                // against the aquarium's fishCoin. If the balance is short, the
                                // alert offers a recharge or a return to the lobby instead of the
                                // purchase.
                                if (pData.coupon < costCount)
                                {
                                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_071"), null, CallBack_AlertBuyCoupon, false, null, 0, null, false);
                                }
                                else
                                {
                                    // Enough balance opens a confirm alert whose callback
                                    // confirmBuyShopItem sends the purchase using costShopCof and
                                    // costType.
                                    BY_AlertPanel.m_instance.Display(string.Format(TextLib.GetText("alert_595"), costCount, TextLib.GetText("item_name_2")),
                                     TextLib.GetText("alert_001"), confirmBuyShopItem, true, null, -1, null, true);
                                }
                                return;
                            }
                            else if (go == shopCof.btn_diamond)
                            {
                                costType = 1; // use diamond to buy
                                int costCount = shopCof.GetBuyCountByType(1); // get buy cost
                                if (pData.m_iIntegral < costCount)
                                {
                                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_101"), null, ShowChargeGemPanel, true, null, 10, null, false);
                                }
                                else
                                {
                                    BY_AlertPanel.m_instance.Display(string.Format(TextLib.GetText("alert_595"), costCount, TextLib.GetText("item_name_1")),
                                     TextLib.GetText("alert_001"), confirmBuyShopItem, true, null, -1, null, true);
                                }
                                return;
                            }
                            else if (go == shopCof.btn_fishcoin)
                            {
                                costType = 6; // use gold to buy
                                int costCount = shopCof.GetBuyCountByType(6); // get buy cost
                                if (AQ_Aquarium.aquarium.fishCoin < costCount)
                                {
                                    BY_AlertPanel.m_instance.Display(string.Format(TextLib.GetText("alert_598"), TextLib.GetText("item_name_3"))
                                        , null, ReturnLobby, true, null, 10, null, false);
                                }
                                else
                                {
                                    BY_AlertPanel.m_instance.Display(string.Format(TextLib.GetText("alert_595"), costCount, TextLib.GetText("item_name_3")),
                                     TextLib.GetText("alert_001"), confirmBuyShopItem, true, null, 10, null, true);
                                }
                                return;
                            }
                            else if (go == shopCof.btn_info)
                            {
                                // Info opens the fish panel with a temporary fish whose id is -1.
                                AQ_Fish fish = new AQ_Fish(shopCof.itemNum);
                                fish.id = -1;
                                //打开信息面板
                                UIManager.OpenUI("200", fish, 0f, 0f);
                                return;
                            }
                        }
                    }
                }
            }
            else if (type == t_exchange)
            {
                for (int i = 0; i < spr_Goods_exchangeArr.Length; i++)
                {
                    if (spr_Goods_exchangeArr[i].activeSelf == true)
                    {
                        link = spr_Goods_exchangeArr[i].GetComponent<Link>();
                        if (link != null)
                        {
                            shopCof = (AQ_ShopCof)(link.LinkObject);
                            costShopCof = shopCof;
                            pData = GDUtil.myPlay as BY_LbPlayerNode;
                            if (go == shopCof.btn_exchange)
                            {
                                // Re-reads the held card count the same way RefreshOne_exchange
                                // does, so the check uses the current prop dictionary and not the
                                // label text.
                                int propNum = shopCof.cardList[0];
                                int propCost = shopCof.cardList[1];
                                int propCur = 0;
                                if (pData.m_dicUserProp.ContainsKey(propNum))
                                {
                                    PokerCommon.Model.Msg.PropInfoDef prop = pData.m_dicUserProp[propNum];
                                    if (prop != null)
                                    {
                                        propCur = prop.iPropNum;
                                    }
                                }
                                PropDescription propDes = BY_PropManage.GetPropDes(propNum);
                                // Too few cards opens an alert that returns to the lobby; enough
                                // cards opens a confirm alert that leads to confirmMergeShopItem.
                                if (propCur < propCost)
                                {
                                    BY_AlertPanel.m_instance.Display(string.Format(TextLib.GetText("alert_598"), propDes.GetPropName())
                                            , TextLib.GetText("alert_001"), ReturnLobby, true, null, 0, null, true);
                                }
                                else
                                {
                                    BY_AlertPanel.m_instance.Display(string.Format(TextLib.GetText("alert_599"), propCost, propDes.GetPropName()),
                                     TextLib.GetText("alert_001"), confirmMergeShopItem, true, null, -1, null, true);
                                }
                                return;
                            }
                            else if (go == shopCof.btn_info)
                            {
                                AQ_Fish fish = new AQ_Fish(shopCof.itemNum);
                                fish.id = -1;
                                //打开信息面板
                                UIManager.OpenUI("200", fish, 0f, 0f);
                                return;
                            }
                        }
                    }
                }
            }
        }

        public void confirmBuyShopItem()
        {
            if (costShopCof.type == 1)
            {
                AQ_FishCof fc = AQ_FishData.GetAQ_FishCofByNum(costShopCof.itemNum);
                int pos = 1;
                // CheckTankEnoughSpace returning false switches pos from 1 to 2, and 2 means
                // storage, so the fish only goes to the tank when that check is true. The same
                // pos is kept in sendBuyPos and later decides which list HandleInfoRes adds the
                // fish to.
                if (!AQ_Aquarium.aquarium.CheckTankEnoughSpace(fc.population))
                {
                    pos = 2;
                }
                // Sends the entry's num, not its itemNum, along with the chosen position and the
                // currency code stored by OnClick.
                SendBuy(costShopCof.num, pos, costType);
            }
        }
        public void confirmMergeShopItem()
        {
            if (costShopCof.type == 1)
            {
                SendMerge(costShopCof.itemNum);
            }
        }

        public void ShowChargeGemPanel()
        {
            UI_PayWait.ShowRedGemCharge(null);
        }
        private void CallBack_AlertBuyCoupon()
        {
            UI_Pay.OpenUI("103", null);
        }

        private void ReturnLobby()
        {
            PlayUIOpenVClose(1, "HideUI");
            UI_ModeSelect.BackToModeSelect();
        }
        /// <summary>
        /// Request body for a purchase; sequential layout keeps the fields in declared order:
        /// header, num, pos, buyType.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class sendBuy
        {
            public PokerCommon.Model.Msg.LBMsgHeadDef msgHead = new PokerCommon.Model.Msg.LBMsgHeadDef();
            public int num;
            public int pos;
            public int buyType; // 货币类型

            public sendBuy()
            {
            }
        }

        /// <summary>
        /// Static, so it can be called without a panel instance; it raises the request guard and
        /// stores pos and buyType for HandleInfoRes before sending message 165.
        /// </summary>
        public static void SendBuy(int num, int pos,int buyType)
        {
            //表示发送了消息
            CPrint.printString("AQ_ShopDataSendBuy --- 水族箱-商店购买鱼-num:" + num + ",pos:" + pos + ",buyType:" + buyType);
            isSending = true; // 告诉系统正在发送
            sendBuy bpReq = new sendBuy();
            bpReq.num = num;
            bpReq.pos = pos;
            bpReq.buyType = buyType;
            // sendBuyPos is static and only the latest value is kept, so a second purchase sent
            // before the first reply would change where the first fish is placed.
            sendBuyPos = pos;
            sendBuyType = buyType;
            BY_LbHttpMsgReq.HttpSendMsg(165, bpReq);
        }

        public static void HandleInfoRes(byte[] pMsg)
        {
            DataInputStream dosInput = new DataInputStream(pMsg, 4);
            int itemId = dosInput.ReadInt();
            int fishNum = dosInput.ReadInt();
            AQ_Fish AQ_Fish = new AQ_Fish(fishNum);
            AQ_Fish.id = itemId;
            // fishNum is taken from the config that the constructor loaded for the received
            // number, not directly from the reply value.
            AQ_Fish.fishNum = AQ_Fish.fishCof.fishNum;
            AQ_Fish.fishGrowTime = dosInput.ReadInt();
            // The grow timer is measured from the current server time, since the reply gives only
            // a duration.
            AQ_Fish.enterGrowTime = BY_GlobalData.GetServerTime();
            // The seconds are cast to long before multiplying by 1000, because an int product
            // would overflow for any value above 2,147,483.
            AQ_Fish.enterTime = Sdk.Tools.JavaTimeToUnityTime((long)dosInput.ReadInt() * 1000);
            AQ_Fish.nextProduceTime = Sdk.Tools.JavaTimeToUnityTime((long)dosInput.ReadInt() * 1000);
            AQ_Fish.nextSickTime = Sdk.Tools.JavaTimeToUnityTime((long)dosInput.ReadInt() * 1000);
            // The placement chosen in confirmBuyShopItem decides the list; only a fish added to
            // the tank also calls EnterFishGrade.
            if (sendBuyPos == 1)
            {
                AQ_Aquarium.aquarium.AddFishToFishTankList(AQ_Fish);
                AQ_Fish.EnterFishGrade();
            }
            else//sendBuyPos == 2
            {
                AQ_Aquarium.aquarium.AddFishToFishStorageList(AQ_Fish);
            }
            // Clearing the guard last lets the shop accept clicks again once the fish has been
            // added.
            isSending = false;
        }
        /// <summary>
        /// Request body for an exchange, sent as message 161 with just the header and num.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        // 水族箱-商店兑换鱼
        public class sendMerge
        {
            public PokerCommon.Model.Msg.LBMsgHeadDef msgHead = new PokerCommon.Model.Msg.LBMsgHeadDef();
            public int num;
            public sendMerge()
            {
            }
        }
        /// <summary>
        /// Same guard handling as SendBuy, but it stores no position, because exchanged fish always
        /// go to storage.
        /// </summary>
        public static void SendMerge(int num)
        {
            //表示发送了消息
            CPrint.printString("AQ_ShopDataSendMerge --- 水族箱-商店兑换鱼-num:" + num);
            isSending = true; // 告诉系统正在发送
            sendMerge bpReq = new sendMerge();
            bpReq.num = num;
            BY_LbHttpMsgReq.HttpSendMsg(161, bpReq);
        }
        public static void HandleInfoResMerge(byte[] pMsg)
        {
            DataInputStream dosInput = new DataInputStream(pMsg, 4);
            int itemId = dosInput.ReadInt();
            int fishNum = dosInput.ReadInt();
            AQ_Fish AQ_Fish = new AQ_Fish(fishNum);
            AQ_Fish.id = itemId;
            AQ_Fish.fishNum = AQ_Fish.fishCof.fishNum;
            AQ_Fish.fishGrowTime = dosInput.ReadInt();
            AQ_Fish.enterGrowTime = BY_GlobalData.GetServerTime();
            AQ_Fish.enterTime = Sdk.Tools.JavaTimeToUnityTime((long)dosInput.ReadInt() * 1000);
            AQ_Fish.nextProduceTime = Sdk.Tools.JavaTimeToUnityTime((long)dosInput.ReadInt() * 1000);
            AQ_Fish.nextSickTime = Sdk.Tools.JavaTimeToUnityTime((long)dosInput.ReadInt() * 1000);
            AQ_Aquarium.aquarium.AddFishToFishStorageList(AQ_Fish);
            isSending = false;
        }
    }
}
