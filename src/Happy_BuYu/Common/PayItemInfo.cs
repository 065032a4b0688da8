/*
 * Fills one cloned shop row with the name, icon, price and description of what it sells. The
 * constructor binds the row's widget fields from the GameObject, registers the price button with
 * UI_Pay, and then takes one of two paths. With a configuration entry it shows that entry's name,
 * icon and price and calls SetItemInfo for the bonus line. Without one, the charge type chooses a
 * fixed layout: gift bags priced from Conf_Money's month entry, the first-charge pack from its
 * first-pay entry, and exchange items from BY_ExchangeProfiles. Every construction ends by asking
 * UI_Pay to reposition prices after a short delay.
 */
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using UnityEngine;

using Happy_BuYu.UITool;

using PokerCommon.Util;

using Happy_BuYu.Data;
using PokerCommon.Music;

namespace Happy_BuYu.Common
{
    /**
     * PayItemInfo.cs
     * 支付项信息
     */
    public class PayItemInfo
    {
        private const string TAG = "PayItemInfo ";
        private GameObject go_Info;
        /** 类型 */
        public Type_ChargeInfo type;
         /** 管理相关 */
        public ConfInfo_Money confInfo;
        public UILabel lab_Name;     // 标题名字
        public UISprite spr_Icon;    // 标题图标
        public UISprite spr_Info;    // 描述文本
        public UILabel lab_Info;    // 描述文本
        public UISprite spr_Exchange;    // 兑换标签
        public UIButton btn_Price;   // 市场价格按钮
        public UILabel lab_Price;   // 价格
        public UISprite spr_RMB;

        public UISprite spr_BtnBg;
        /** 构造函数 */
        public PayItemInfo(GameObject go, ConfInfo_Money _confInfo, Type_ChargeInfo type, int chargeInfoIndex) 
        {
            // This has to come first: every later line reads btn_Price, lab_Name and the other
            // widget fields, and nothing else in this class assigns them.
            Sdk.Tools.SetUIFieldValue(go, this);
            UI_Pay.self.AddClick(btn_Price.gameObject);
            go_Info = go;
            confInfo = _confInfo;
            this.type = type;
            LabReadMoreFormLib();
            if (_confInfo != null)
            {
                // The name joins the type's number in Type_ChargeInfo, the row index and the
                // display name, e.g. Type_Coupon with index 2 gives "CloneItem_5_2_" followed by
                // GetName().
                go.name = "CloneItem_" + (int)type + "_" + chargeInfoIndex + "_" + _confInfo.GetName();
                lab_Name.text = _confInfo.GetName();

                PicLib.SetUISpriteByNum(spr_Icon, _confInfo.name_Icon, true);
                // Both branches write the same price text; only the currency icon and how it is
                // sized differ.
                if (type == Type_ChargeInfo.Type_Coupon)
                {
                    lab_Price.text = _confInfo.price.ToString();
                    PicLib.SetUISpriteByNum(spr_RMB, "by_chongzhitaibi", true);
                }
                else
                {
                    lab_Price.text = _confInfo.price.ToString();
                    PicLib.SetUISpriteByNum(spr_RMB, "by_lobby_dq_icon", false, 40, 40);
                }
                
                // Only rows with a configuration entry run SetItemInfo, because it reads confInfo.
                SetItemInfo();
            }
            else if (type == Type_ChargeInfo.Type_DiamondGiftBag || type == Type_ChargeInfo.Type_GoldGiftBag || type == Type_ChargeInfo.Type_MonthCard)
            {
                // 礼包
                go.name = "CloneItem_" + (int)type + "_贵族礼包";
                // The diamond gift bag, gold gift bag and month card all share this layout and
                // take their price from Conf_Money.confData_Month.
                lab_Name.text = TextLib.GetText("alert_596");
                // 图标
                PicLib.SetUISpriteByNum(spr_Icon, "cz_item_9", true);
                PicLib.SetUISpriteName(spr_BtnBg, "by_lobby_shop_bg043", true);
                // 价格
                lab_Price.text = Conf_Money.confData_Month.price.ToString();
                // 描述
                lab_Info.text = TextLib.GetText("alert_689");
                spr_Info.gameObject.SetActive(true);
                PicLib.SetUISpriteByNum(spr_RMB, "by_lobby_dq_icon", false, 40, 40);
            }
            else if (type == Type_ChargeInfo.Type_FirstCharge)
            {
                // 礼包
                go.name = "CloneItem_" + (int)type + "_首冲礼包";
                // Same layout as the gift bags, but priced from Conf_Money.confData_FirstPay.
                lab_Name.text = TextLib.GetText("cz_first");
                // 图标
                PicLib.SetUISpriteByNum(spr_Icon, "cz_item_9", true);
                PicLib.SetUISpriteName(spr_BtnBg, "by_lobby_shop_bg043", true);
                // 价格
                lab_Price.text = Conf_Money.confData_FirstPay.price.ToString();
                // 描述
                lab_Info.text = TextLib.GetText("alert_689");
                spr_Info.gameObject.SetActive(true);
                PicLib.SetUISpriteByNum(spr_RMB, "by_lobby_dq_icon", false, 40, 40);
            }
            else if (type == Type_ChargeInfo.Type_ExchangeBox)
            {
                // 兑换
                go.name = "CloneItem_" + (int)type + "_兑换宝箱";
                lab_Name.text = TextLib.GetText("item_name_604");
                PicLib.SetUISpriteByNum(spr_Icon, "prop_604_1", true);
                PicLib.SetUISpriteByNum(spr_Exchange, "by_lobby_shop_icon_dh", true);
                spr_Exchange.gameObject.SetActive(true);
                // Price is read from the exchange profile for id 604; the currency icon is
                // switched to prop_51 further down.
                lab_Price.text = BY_ExchangeProfiles.GetSysBuyAttri(604).m_iExPrice.ToString();
                spr_Info.gameObject.SetActive(false);
                PicLib.SetUISpriteByNum(spr_RMB, "prop_51", false, 40, 40);
            }
            else if (type == Type_ChargeInfo.Type_ExchangeDiamond)
            {
                // 兑换
                go.name = "CloneItem_" + (int)type + "_兑换钻石";
                // The title is formatted with the group count of exchange profile 1, and the price
                // is that profile's exchange price.
                lab_Name.text = TextLib.GetText("alert_129", BY_ExchangeProfiles.GetSysBuyAttri(1).m_iExGroupNum);
                PicLib.SetUISpriteByNum(spr_Icon, "prop_1", true);
                PicLib.SetUISpriteByNum(spr_Exchange, "by_lobby_shop_icon_dh", true);
                spr_Exchange.gameObject.SetActive(true);
                lab_Price.text = BY_ExchangeProfiles.GetSysBuyAttri(1).m_iExPrice.ToString();
                spr_Info.gameObject.SetActive(false);
                PicLib.SetUISpriteByNum(spr_RMB, "prop_51", false, 40, 40);
            }

            // Invoked by name on UI_Pay, so each constructed row schedules one more delayed
            // price-position pass 0.15 seconds later.
            UI_Pay.self.Invoke("SetPricePos_Delay", 0.15f);
        }

        /** 设置显示 */
        public void SetItemInfo() 
        {
            // Diamond and coupon rows show their bonus whenever count_Ex is above zero, then
            // return; with no bonus they fall through to the final else and hide the line.
            if (type == Type_ChargeInfo.Type_Diamond || type == Type_ChargeInfo.Type_Coupon)
            {
                if (confInfo.count_Ex > 0)
                {
                    lab_Info.text = TextLib.GetText("alert_688", confInfo.count_Ex);
                    spr_Info.gameObject.SetActive(true);
                    return;
                }
            }

            // Gold rows show the bonus only until the first purchase, e.g. count_Ex 500 with
            // times_Buy 0 shows it, and after SetBuyTimes sets 1 a new call hides it.
            if (type == Type_ChargeInfo.Type_Gold)
            {
                if (confInfo.count_Ex > 0 && confInfo.times_Buy <= 0)
                {
                    lab_Info.text = TextLib.GetText("alert_687", confInfo.count_Ex);
                    spr_Info.gameObject.SetActive(true);
                }
                else
                {
                    spr_Info.gameObject.SetActive(false);
                }
            }
            else
            {
                spr_Info.gameObject.SetActive(false);
            }
        }

        private void LabReadMoreFormLib()
        {
            if (!BY_BasePanel.isReadFromLib)
            {
                return;
            }
        }

        /// <summary>
        /// Declaration order fixes the numbers used in row names: Type_No is 0 and the rest count
        /// up to Type_ExchangeDiamond at 9.
        /// </summary>
        public enum Type_ChargeInfo
        {
            /** 没有 */
            Type_No,
            /** 钻石随机礼包 */
            Type_DiamondGiftBag,
            /** 钻石 */
            Type_Diamond,
            /** 金币随机礼包 */
            Type_GoldGiftBag,
            /** 金币 */
            Type_Gold,
            /** 点卷 */
            Type_Coupon,
            /** 月卡 */
            Type_MonthCard,
            /** 首冲礼包 */
            Type_FirstCharge,
            /** 兑换宝箱 */
            Type_ExchangeBox,
            /** 兑换钻石 */
            Type_ExchangeDiamond
        }
    }
}
