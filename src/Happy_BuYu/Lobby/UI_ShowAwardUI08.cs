using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// Award panel of several goods (216): the month card's claimed award (UI_MonthCard). objEx is
	/// { int[][] rows of [goods id, count] (-1 an unused row), title text }. Confirm closes it and
	/// the login pop-ups go on.
	/// </summary>
	public class UI_ShowAwardUI08 : BY_BasePanel
	{
		private const string TAG = "UI_ShowAwardUI08 ";
		public static UI_ShowAwardUI08 self = null;

		public UIButton confirm_btn;
		public UILabel lab_title;
		public UILabel lab_confirm_libpub;

		public override void Awake()
		{
			self = this;
			base.Awake();
		}

		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			object[] arrParam = objEx as object[];
			int[][] awardArr = arrParam != null ? arrParam[0] as int[][] : null;
			lab_title.text = arrParam != null && arrParam.Length > 1 ? arrParam[1] as string : string.Empty;
			lab_confirm_libpub.text = TextLib.GetText("alert_001");
			for (int i = 0; i < transform.FindChild("grid").childCount; i++)
			{
				Transform item = transform.FindChild("grid").GetChild(i);
				bool bShow = awardArr != null && i < awardArr.Length && awardArr[i][0] >= 0;
				item.gameObject.SetActive(bShow);
				if (bShow)
				{
					item.FindChild("goods_spr").GetComponent<UISprite>().SetGoodsIconUISprite(awardArr[i][0]);
					item.FindChild("lab_count").GetComponent<UILabel>().text = awardArr[i][1].ToString();
				}
			}
			transform.FindChild("grid").GetComponent<UIGrid>().Reposition();
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}

		protected override void OnClick(GameObject go)
		{
			if (go == confirm_btn.gameObject)
			{
				UIManager.DestroyUI(UI_Id.UIId_Lb_ShowAwardUI08);
				LoginGameOpenUI.OpenSortUI();
			}
		}

		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}
	}
}
