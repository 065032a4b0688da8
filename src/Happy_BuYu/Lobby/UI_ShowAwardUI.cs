using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// Award pop-up (137) for one prop: its picture, count and, when given, its name and note.
	/// Confirm closes it and runs the caller's callback.
	/// </summary>
	public class UI_ShowAwardUI : BY_BasePanel
	{
		private const string TAG = "UI_ShowAwardUI ";
		public static UI_ShowAwardUI self = null;

		public UIButton confirm_btn;
		public UISprite goods_spr;
		public UILabel lab_num;
		public UILabel lab_note;
		public UILabel lab_name;

		private MessageCallBack m_callBack;

		/// <summary>
		/// Creates the panel hidden, so awards in the fish scene open without loading.
		/// </summary>
		public static void LoadUI()
		{
			if (self == null)
			{
				UIManager.OpenUI("137");
			}
			if (self != null)
			{
				self.gameObject.SetActive(false);
			}
		}

		public override void Awake()
		{
			self = this;
			base.Awake();
		}

		/// <summary>
		/// objEx is { picture name, count text, MessageCallBack or null [, note [, prop name]] }.
		/// </summary>
		public override void ShowUI(object objEx)
		{
			base.ShowUI(objEx);
			m_callBack = null;
			object[] arrParam = objEx as object[];
			if (arrParam == null || arrParam.Length < 2)
			{
				return;
			}
			if (goods_spr != null && arrParam[0] != null)
			{
				GameTools.SetPicUISprite(goods_spr, arrParam[0].ToString());
			}
			if (lab_num != null)
			{
				lab_num.text = arrParam[1] != null ? arrParam[1].ToString() : string.Empty;
			}
			if (arrParam.Length > 2)
			{
				m_callBack = arrParam[2] as MessageCallBack;
			}
			SetText(lab_note, arrParam, 3);
			SetText(lab_name, arrParam, 4);
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}

		private static void SetText(UILabel lab, object[] arrParam, int iIndex)
		{
			if (lab == null)
			{
				return;
			}
			bool bHave = arrParam.Length > iIndex && arrParam[iIndex] != null;
			lab.gameObject.SetActive(bHave);
			if (bHave)
			{
				lab.text = arrParam[iIndex].ToString();
			}
		}

		protected override void OnClick(GameObject go)
		{
			if (confirm_btn != null && go == confirm_btn.gameObject)
			{
				UIManager.HideUI(Num);
				MessageCallBack callBack = m_callBack;
				m_callBack = null;
				if (callBack != null)
				{
					callBack();
				}
			}
		}

		public override void HideUI()
		{
			base.HideUI();
		}

		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}
	}
}
