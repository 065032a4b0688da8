/*
 * Shows one prop-exchange row: how many of the required prop the player holds against the needed
 * count, that prop's icon, and a row of reward slots. The constructor binds the UI fields, finds
 * the list_Goods parent, sets the texts, registers the button and then calls SetShow. SetShow can
 * be called again with a new item to refresh the same row. It shows the icon as a downloaded
 * texture or as an atlas sprite, then calls SetGoodsAward. SetGoodsAward reuses the slot objects
 * in list_goods, clones more from the panel's template when needed and hides the extras.
 * SetGoodsShow places and fills each slot.
 */
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Sdk;
using System.Collections.Generic;
using UnityEngine;
namespace Happy_BuYu.CustomActivity
{
    public class ActivityItem_Exchange
    {
        /// <summary>
        /// 兑换按钮
        /// </summary>
        public UIButton btn_Exchange;
        public UILabel lab_Exchange;
        public UILabel lab_Runing;
        public UISprite spr_bt_di;
        /// <summary>
        /// 道具图片
        /// </summary>
        public UISprite spr_Goods;
        /// <summary>
        /// 道具数量
        /// </summary>
        public UILabel lb_Count;

        /// <summary>
        /// This is looked up from spr_Goods on each SetShow. It is only added when a dynamic prop
        /// icon has to be shown as a texture.
        /// </summary>
        private UITexture tex_Goods;
        /// <summary>
        /// 首个道具的Parent
        /// </summary>
        public Transform good_parent;
        /// <summary>
        /// 兑换项
        /// </summary>
        public List<GameObject> list_goods;
        /// <summary>
        /// 兑换项
        /// </summary>
        public CustomizeActivityItemPropExchange itemPropExchange;

        public ActivityItem_Exchange(GameObject go, CustomizeActivityItemPropExchange item, int iPropNum)
        {
            Sdk.Tools.SetUIFieldValue(go, this);
            good_parent = go.transform.FindChild("list_Goods");
            // The slot list starts empty, so the first SetGoodsAward clones one slot for each
            // reward.
            list_goods = new List<GameObject>();
            lab_Exchange.text = TextLib.GetText("button_text_005");
            lab_Runing.text = TextLib.GetText("alert_556");
            UI_CustomizeActivity.self.AddClick(btn_Exchange.gameObject);
            SetShow(item, iPropNum);
        }

        public void SetShow(CustomizeActivityItemPropExchange item, int iPropNum)
        {
            itemPropExchange = item;
            tex_Goods = spr_Goods.transform.GetComponent<UITexture>();
            // mExchangeProp holds [prop id, needed count]. For example, holding 3 of a needed 5
            // shows "3/5".
            lb_Count.text = iPropNum + "/" + itemPropExchange.mExchangeProp[1];
            // Holding fewer than needed hides the button and shows the in-progress label; holding
            // equal or more shows the button instead.
            if (iPropNum < itemPropExchange.mExchangeProp[1])
            {
                btn_Exchange.gameObject.SetActive(false);
                lab_Runing.gameObject.SetActive(true);
            }
            else
            {
                btn_Exchange.gameObject.SetActive(true);
                lab_Runing.gameObject.SetActive(false);
            }

            // Dynamic props get a PNG downloaded under the prop's icon name. All other props use
            // the atlas sprite.
            if (BY_PropManage.IsDynamic(itemPropExchange.mExchangeProp[0]))
            {
                // The texture is added once on the sprite's own object, with the sprite's depth
                // and size copied so it covers the same spot. Later calls reuse it.
                if (tex_Goods == null)
                {
                    tex_Goods = spr_Goods.transform.gameObject.AddComponent<UITexture>();
                    tex_Goods.depth = spr_Goods.depth;
                    tex_Goods.SetDimensions(spr_Goods.width, spr_Goods.height);
                }
                tex_Goods.enabled = true;
                spr_Goods.enabled = false;
                DownloadPicture.DownloadPic(
                    UI_CustomizeActivity.staticUrl + "/" + (int)(BY_CenterServerManage.languageType) + "/" + 							BY_PropManage.GetPropIconName(itemPropExchange.mExchangeProp[0])+".png",
                    GameSet.resFullPath + "activityTex/" + BY_PropManage.GetPropIconName(itemPropExchange.mExchangeProp[0]) + ".png", false, tex_Goods, null, true);
            }
            else
            {
				// The texture exists only if a dynamic icon was shown at some point, hence the
				// null check before hiding it.
				if (tex_Goods != null) {
					tex_Goods.enabled = false;
				}
                spr_Goods.enabled = true;
                GameTools.SetGoodsIconUISprite(spr_Goods, itemPropExchange.mExchangeProp[0], false);
            }
            SetGoodsAward();
        }

        public void SetGoodsAward()
        {
            // More rewards than slots: each existing slot is refilled and new ones are cloned
            // under good_parent until the counts match. For example, 3 rewards and 1 slot reuse
            // slot 0 and clone slots 1 and 2.
            if (itemPropExchange.mGainAward.Length > list_goods.Count)
            {
                for (int i = 0; i < itemPropExchange.mGainAward.Length; i++)
                {
                    if (i < list_goods.Count)
                    {
                        SetGoodsShow(list_goods[i], i);
                    }
                    else
                    {
                        GameObject good_GameObject = Sdk.Tools.Instantiate(UI_CustomizeActivity.self.clone_Goods, good_parent, Vector3.zero, Vector3.one);
                        list_goods.Add(good_GameObject);
                        SetGoodsShow(good_GameObject, i);
                    }
                }
            }
            else
            {
                // Otherwise no slot is destroyed. Slots past the reward count are only hidden, so
                // a later call with more rewards can reuse them.
                for (int i = 0; i < list_goods.Count; i++)
                {
                    if (i < itemPropExchange.mGainAward.Length)
                    {
                        SetGoodsShow(list_goods[i], i);
                    }
                    else
                    {
                        list_goods[i].SetActive(false);
                    }
                }
            }
        }

        public void SetGoodsShow(GameObject go, int index)
        {
            Vector3 Pos = Vector3.zero;
            // Slots are spaced 90 units apart, starting at x = -80: index 0 sits at -80, index 1
            // at 10 and index 2 at 100.
            Pos.x = -80 + index * 90;
            go.transform.localPosition = Pos;

            // Each slot object must have children named lb_Count, spr_Icon and spr_Plus.
            UILabel Good_Count = go.transform.FindChild("lb_Count").GetComponent<UILabel>();
            UISprite Good_Icon = go.transform.FindChild("spr_Icon").GetComponent<UISprite>();
            UITexture good_Tex = go.transform.FindChild("spr_Icon").GetComponent<UITexture>();
            GameObject spr_plus_GameObject = go.transform.FindChild("spr_Plus").gameObject;

            Good_Count.text = itemPropExchange.mGainAward[index][1] + "";
            // Each mGainAward entry is [goods id, count]. Obj_Info[1] is the icon name used both
            // for the download and for the atlas sprite.
            string[] Obj_Info = GameTools.GetGoodsInfoStrArrByNumId(itemPropExchange.mGainAward[index][0]);
            if (BY_PropManage.IsDynamic(itemPropExchange.mGainAward[index][0]))
            {
                if (good_Tex == null)
                {
                    good_Tex = go.transform.FindChild("spr_Icon").gameObject.AddComponent<UITexture>();
                    good_Tex.depth = Good_Icon.depth;
                    // The added texture is fixed at 88x88, the same size the sprite branch below
                    // passes.
                    good_Tex.SetDimensions(88, 88);
                }
                good_Tex.enabled = true;
                Good_Icon.enabled = false;
                DownloadPicture.DownloadPic(
                    UI_CustomizeActivity.staticUrl + "/" + (int)(BY_CenterServerManage.languageType) + "/" + Obj_Info[1]+".png",
                    GameSet.resFullPath + "activityTex/" + Obj_Info[1] + ".png", false, good_Tex, null, true);
            }
            else
            {
				if (good_Tex != null) {
					good_Tex.enabled = false;
				}
                Good_Icon.enabled = true;
                PicLib.SetUISpriteByNum(Good_Icon, Obj_Info[1], true, 88, 88);
            }
            Good_Icon.transform.localScale = Vector3.one * 0.7f;
            // The plus sign between rewards is hidden only on the last slot. For example, with 3
            // rewards, slots 0 and 1 show it.
            if (index + 1 == itemPropExchange.mGainAward.Length)
            {
                spr_plus_GameObject.SetActive(false);
            }
            else
            {
                spr_plus_GameObject.SetActive(true);
            }
            // This activation is needed because hidden slots left over from a shorter earlier list
            // are reused.
            go.SetActive(true);
        }
    }
}
