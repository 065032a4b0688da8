using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
	/// <summary>
	/// First-get pop-up of an activity prop (215): its picture, count and note. It cannot be
	/// confirmed at once (SetOnClick sets the wait); confirm closes it and runs the callback.
	/// </summary>
	public class UI_ShowAwardUI07 : BY_BasePanel
	{
		private const string TAG = "UI_ShowAwardUI07 ";
		public static UI_ShowAwardUI07 self = null;

		/// <summary>
		/// Seconds before a freshly shown pop-up can be confirmed.
		/// </summary>
		public const float DEFAULT_CLICK_DELAY = 1f;

		public UIButton confirm_btn;
		public UISprite goods_spr;
		public UILabel lab_num;
		public UILabel lab_note;

		private MessageCallBack m_callBack;
		private bool m_bCanClick = false;

		public static void LoadUI()
		{
			if (self == null)
			{
				UIManager.OpenUI("215");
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
		/// objEx is { picture name, count text, MessageCallBack or null, note }.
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
			if (lab_note != null)
			{
				lab_note.text = arrParam.Length > 3 && arrParam[3] != null ? arrParam[3].ToString() : string.Empty;
			}
			SetOnClick(DEFAULT_CLICK_DELAY);
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}

		/// <summary>
		/// The pop-up can be confirmed fDelay seconds from now.
		/// </summary>
		public void SetOnClick(float fDelay)
		{
			m_bCanClick = false;
			CancelInvoke("EnableClick");
			Invoke("EnableClick", Mathf.Max(0f, fDelay));
		}

		private void EnableClick()
		{
			m_bCanClick = true;
		}

		protected override void OnClick(GameObject go)
		{
			if (confirm_btn != null && go == confirm_btn.gameObject)
			{
				if (!m_bCanClick)
				{
					return;
				}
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
