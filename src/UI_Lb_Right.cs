/*
 * Runs the right-hand lobby panel that offers the relief ("alms") button. Update calls
 * StartShowAlmsBtn every frame. The first time the player becomes eligible, it shows the button
 * and starts a one-second countdown, based on a relief time index minus the seconds elapsed since
 * a stored timestamp. When the button is clicked, it sends the daily request only if the player is
 * eligible and the countdown has reached zero; otherwise it shows an alert.
 */
using Happy_BuYu.CustomActivity;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.Music;
using PokerCommon.Util;
using System;
using UnityEngine;

public class UI_Lb_Right : BY_BasePanel
{
	public enum DailyReceiveStatus
	{
		CAN_RECEIVE,
		TOO_MUCH_MONEY,
		NOT_THE_TIME,
		RECEIVE_TIMES_USE_UP
	}

	private const string TAG = "UI_Lb_Right ";

	private const string pfbName = "UI_Lb_Right";

	public static UI_Lb_Right self;

	private BY_LbPlayerNode pLBPlayerNode;

	public UIButton btn_GetAlms;

	/// <summary>
	/// Seconds left before relief can be claimed; set in StartShowAlmsBtn and decreased once per
	/// second by ReliefTimeCountdown.
	/// </summary>
	private int m_reliefTimeCountDown;

	/// <summary>
	/// Latch that makes the show-and-start-countdown step run only once, until money above zero
	/// resets it.
	/// </summary>
	private bool isShowAlmsBtn;

	public UISprite spr_BG_di;

	public UISprite spr_clickreceive_libpic;

	public UISprite spr_jujijin_libpic;

	public override void Awake()
	{
		UI_Lb_Right.self = this;
		base.Awake();
		// The as-cast gives null if myPlay is not a BY_LbPlayerNode, and the other methods here
		// use pLBPlayerNode without a null check.
		this.pLBPlayerNode = (GDUtil.myPlay as BY_LbPlayerNode);
		this.btn_GetAlms.gameObject.SetActive(false);
		this.spr_BG_di.gameObject.SetActive(false);
	}

	protected override void OnClick(GameObject go)
	{
		CPrint.printString("UI_Lb_Right OnClick() go=" + go.name);
		if (go == this.btn_GetAlms.gameObject)
		{
			MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
			switch (this.JudgeCanReceive())
			{
			case UI_Lb_Right.DailyReceiveStatus.CAN_RECEIVE:
				// An eligible player whose countdown is still running gets alert_116 instead of
				// the request.
				if (this.m_reliefTimeCountDown <= 0)
				{
					BY_LbHttpMsgReq.SendDailyGetReq();
					return;
				}
				BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_116"), string.Empty, null, true, null, 10, null, false);
				return;
			case UI_Lb_Right.DailyReceiveStatus.TOO_MUCH_MONEY:
				BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_118"), string.Empty, null, true, null, 10, null, false);
				return;
			case UI_Lb_Right.DailyReceiveStatus.RECEIVE_TIMES_USE_UP:
				BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_117"), string.Empty, null, true, null, 10, null, false);
				return;
			default:
				return;
			}
		}
	}

	private void Update()
	{
		this.StartShowAlmsBtn();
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

	public override void ShowUI(object objEx)
	{
		base.ShowUI(objEx);
		this.LabReadMoreFormLib();
		// The panel depth is forced to 51 on each show.
		base.gameObject.GetComponent<UIPanel>().depth = 51;
	}

	private void StartShowAlmsBtn()
	{
		if (!this.isShowAlmsBtn && this.JudgeCanReceive() == UI_Lb_Right.DailyReceiveStatus.CAN_RECEIVE)
		{
			this.isShowAlmsBtn = true;
			this.btn_GetAlms.gameObject.SetActive(true);
			this.spr_BG_di.gameObject.SetActive(true);
			// The index is 4 minus the remaining times; for example, 3 remaining gives index 1 and
			// 1 remaining gives index 3.
			this.m_reliefTimeCountDown = BY_OperationProfiles.GetReliefTimeIndex(3 - this.pLBPlayerNode.m_iRemainReceiveTimes + 1);
			long reliefTimestamp = BY_GlobalData.GetReliefTimestamp(BY_GlobalData.m_iUserId);
			if (reliefTimestamp == 0L)
			{
				// A stored timestamp of 0 is treated as none: the current time is stored and the
				// full countdown is kept.
				BY_GlobalData.SetReliefTimestamp(BY_GlobalData.m_iUserId);
			}
			else
			{
				// Ticks are 100 ns units, so dividing by 10000 and then 1000 gives whole seconds.
				// For example, an index of 300 s with 120 s elapsed leaves 180.
				ulong nowTime = (ulong)(DateTime.UtcNow.Ticks / 10000L / 1000L);
				this.m_reliefTimeCountDown -= (int)(nowTime - (ulong)reliefTimestamp);
			}
			// Cancelling first keeps only one repeating call alive, and the first tick comes after
			// 0.001 s.
			base.CancelInvoke("ReliefTimeCountdown");
			base.InvokeRepeating("ReliefTimeCountdown", 0.001f, 1f);
			return;
		}
		// When the player is not eligible only because no receive times are left and the money is
		// 0, the button keeps its current state.
		if (this.pLBPlayerNode.m_iMoney > 0)
		{
			this.isShowAlmsBtn = false;
			this.btn_GetAlms.gameObject.SetActive(false);
			this.spr_BG_di.gameObject.SetActive(false);
			base.CancelInvoke("ReliefTimeCountdown");
		}
	}

	private void ReliefTimeCountdown()
	{
		this.m_reliefTimeCountDown--;
		if (this.m_reliefTimeCountDown <= 0)
		{
			// OnClick checks m_reliefTimeCountDown, not this flag.
			this.pLBPlayerNode.m_bCanReceiveRelief = true;
			base.CancelInvoke("ReliefTimeCountdown");
		}
	}

	private UI_Lb_Right.DailyReceiveStatus JudgeCanReceive()
	{
		// Remaining times are checked before money, so a player with money and no times left gets
		// RECEIVE_TIMES_USE_UP.
		if (this.pLBPlayerNode.m_iRemainReceiveTimes <= 0)
		{
			return UI_Lb_Right.DailyReceiveStatus.RECEIVE_TIMES_USE_UP;
		}
		if (this.pLBPlayerNode.m_iMoney > 0)
		{
			return UI_Lb_Right.DailyReceiveStatus.TOO_MUCH_MONEY;
		}
		return UI_Lb_Right.DailyReceiveStatus.CAN_RECEIVE;
	}

	public static void LoadUI()
	{
		if (UI_Lb_Right.self != null)
		{
			return;
		}
		// Opened under RightAnchor with an x offset of -600.
		UIManager.OpenUI("-205", "UIPrefab/Lb_Right/UI_Lb_Right", "UI_Lb_Right", "UI_Root/Camera_UI_Bg/RightAnchor", "UI_Bg", null, -600f, 0f, 1f);
	}

	private void LabReadMoreFormLib()
	{
		if (!BY_BasePanel.isReadFromLib)
		{
			return;
		}
		GameTools.SetPicUISprite(this.spr_jujijin_libpic, "by_lobby_btn_jjj2", true);
		GameTools.SetPicUISprite(this.spr_clickreceive_libpic, "by_lobby_jjj_btn_lq", true);
	}
}
