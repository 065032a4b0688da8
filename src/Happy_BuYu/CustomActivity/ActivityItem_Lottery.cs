/*
 * Shows one entry that trades currency for a reward: the cost with the currency icon, plus the
 * reward icon and its description. The constructor binds the UI fields, registers the button and
 * calls SetShow, which can be called again to refresh the row. When the first reward id equals
 * 401, the code moves the icon up and stores this row on the panel. It then asks the server for
 * the award status and shows only the reward name.
 */
using Happy_BuYu.GlobalVO;
using Sdk;
using UnityEngine;
using Happy_BuYu.Lobby;
namespace Happy_BuYu.CustomActivity
{
    public class ActivityItem_Lottery
    {
        /// <summary>
        /// 兑换按钮
        /// </summary>
        public UIButton btn_Exchange;
        /// <summary>
        /// 兑换所需货币
        /// </summary>
        public UILabel lb_NeedCount;
        /// <summary>
        /// 兑换奖励图标
        /// </summary>
        public UISprite spr_AwardIcon;

        public UITexture tex_AwardIcon;
        /// <summary>
        /// 兑换商品
        /// </summary>
        public UISprite spr_MoneyIcon;
        /// <summary>
        /// 兑换奖励描述
        /// </summary>
        public UILabel lb_ExchangeValue;
        /// <summary>
        /// 提示
        /// </summary>
        public UILabel lb_Tips;
        /// <summary>
        /// 对应的基类
        /// </summary>
        public CustomizeActivityItemExChange itemExChange;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ActivityItem_Lottery(GameObject go, CustomizeActivityItemExChange activityItem)
        {
            Sdk.Tools.SetUIFieldValue(go, this);
            UI_CustomizeActivity.self.AddClick(btn_Exchange.gameObject);
            SetShow(activityItem);
        }

        public void SetShow(CustomizeActivityItemExChange activityItem)
        {
            itemExChange = activityItem;
            lb_NeedCount.text = activityItem.mCond.ToString();
            // The currency icon always comes from goods id 51 and is scaled to 70%.
            string[] Money_Info = GameTools.GetGoodsInfoStrArrByNumId(51);
            PicLib.SetUISpriteByNum(spr_MoneyIcon, Money_Info[1], true, 64, 64);
            spr_MoneyIcon.transform.localScale = Vector3.one * 0.7f;
            // Only the first reward entry, [id, count], is shown.
            string[] Exc_Info = GameTools.GetGoodsInfoStrArrByNumId(activityItem.mGainAward[0][0]);
            lb_Tips.gameObject.SetActive(false);
            if (activityItem.mGainAward[0][0] == 401)
            {
                Vector3 Pos = spr_AwardIcon.transform.localPosition;
                Pos.y = 35;
                spr_AwardIcon.transform.localPosition = Pos;
                // The row is put into a static field of the panel before the status request goes
                // out.
                UI_CustomizeActivity.sendActivityItemLottery = this;
					CustomizeActivityNetSender.SendGetActivityAwardStatus
						(activityItem.mBelongActivity.mId,
							activityItem.mIndex);
                lb_ExchangeValue.text = Exc_Info[0];
            }
            else
            {
                // Other rewards show the name, "×", then the count, for example "Name×500".
                lb_ExchangeValue.text = Exc_Info[0] + "×" + activityItem.mGainAward[0][1];
            }
            PicLib.SetUISpriteByNum(spr_AwardIcon, Exc_Info[1], true, 0, 0);
        }
    }
}
