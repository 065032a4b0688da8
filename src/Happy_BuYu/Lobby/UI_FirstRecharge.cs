using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// First-charge pack (129): the shop entry 49's goods (its gold and diamonds) and price in
	/// coupons; buy goes to the coupon exchange (too few coupons opens the coupon shop). objEx is
	/// the MessageCallBack that goes on to the shop the player asked for when the pack is closed
	/// (UI_PayWait.ShowMoneyCharge, the top bar's gold and diamonds), or null.
	/// </summary>
	public class UI_FirstRecharge : BY_BasePanel
	{
		private const string TAG = "UI_FirstRecharge ";
		public static UI_FirstRecharge self = null;

		public UIButton btn_close;
		public UIButton btn_buy;
		public UILabel lab_name;
		public UILabel lab_gold;
		public UILabel lab_diamond;
		public UILabel lab_price;
		public UILabel lab_buy_word;

		private MessageCallBack m_leaveCallFunc;

		public override void Awake()
		{
			self = this;
			base.Awake();
		}

		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			m_leaveCallFunc = objEx as MessageCallBack;
			ConfInfo_Money confInfo = Conf_Money.confData_FirstPay;
			lab_name.text = TextLib.GetText(confInfo.name);
			lab_gold.text = confInfo.count_Get.ToString();
			lab_diamond.text = confInfo.count_Ex.ToString();
			lab_price.text = confInfo.price.ToString();
			lab_buy_word.text = TextLib.GetText("button_text_002");
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}

		protected override void OnClick(GameObject go)
		{
			if (go == btn_buy.gameObject)
			{
				UIManager.DestroyUI(UI_Id.UIId_Lb_FirstRecharge);
				UI_Pay.StartCouponExchange(Conf_Money.confData_FirstPay);
			}
			else if (go == btn_close.gameObject)
			{
				MessageCallBack leaveCallFunc = m_leaveCallFunc;
				UIManager.DestroyUI(UI_Id.UIId_Lb_FirstRecharge);
				if (leaveCallFunc != null)
				{
					leaveCallFunc();
				}
			}
		}

		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}
	}
}
