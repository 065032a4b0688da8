/*
 * Drives the match panel: it clones one award entry per rank tier, fills in ranks and points from
 * server rank data, and switches buttons and labels by the player's match status. Init builds the
 * tier entries and requests rank data, and RefreshUserData turns a server status of 0–2 into a
 * local code of 0–4 kept in m_iCurStatus. ShowPanel, RefreshRankData and HandleClickSignUp all
 * branch on that code. RefreshRankData rebuilds the tier bounds in m_lisRankLev when they differ
 * from the server's, and GetRankLev looks ranks up in them. The award list scrolls sideways
 * between SCROLL_MIN and SCROLL_MAX, and CheckCurPos resets the arrows after drags and arrow
 * clicks.
 */
using System;
using System.Collections.Generic;
using Happy_BuYu;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Util;
using UnityEngine;


namespace Happy_BuYu.Game
{
public class BY_MatchPanel : BY_BasePanel
{
	public UIButton btn_Close;
	public UIButton btn_Start;

	public UILabel player_point_lab;
	public UILabel player_rank_lab;
	public UILabel rank_tip_lab;
	public UILabel rank_time_lab;

	public UILabel week_rank_time_lab;
	public UILabel week_rank_name_lab;
	public UILabel week_rank_point_lab;
	public UILabel no_week_rank_lab;
	public UISprite week_award_spr;

	public UIButton sign_up_btn;
	public UILabel resign_up_lab;
	public UILabel resign_cost_lab;
	public UILabel sign_up_lab;
	public UILabel continue_match_lab;

	public UISprite rule_spr;
	public UISprite matchNoChance_spr;
	public UISprite matching_spr;

	// award
	public UISprite award;
	/// <summary>
	/// The four arrays below run in parallel: index i refers to the same cloned award entry, filled
	/// by Init and read by RefreshRankData and RefreshRankLev.
	/// </summary>
	private GameObject[] awards = new GameObject[AWARD_LEVEL_COUNT];
	private UILabel[] name_labs = new UILabel[AWARD_LEVEL_COUNT];
	private UILabel[] point_labs = new UILabel[AWARD_LEVEL_COUNT];
	private GameObject[] no_rank_tips = new GameObject[AWARD_LEVEL_COUNT];
	public UISprite left_arrow_spr;
	public UISprite right_arrow_spr;

	/// <summary>
	/// Bounds for the award panel's local x position; scrolling right moves x toward SCROLL_MIN.
	/// </summary>
	public const int SCROLL_MAX = 0;
	public const int SCROLL_MIN = -897;
	private const int AWARD_LEVEL_COUNT = 8;
	/// <summary>
	/// The first SINGLE_LEVEL_COUNT tiers are single ranks shown with images; the remaining tiers
	/// are ranges bounded by server-sent ranks.
	/// </summary>
	private const int SINGLE_LEVEL_COUNT = 3;

	public UIButton close_btn;
	public UIPanel award_panel;
	public UIGrid award_list;

	/// <summary>
	/// -1 means no status has arrived yet, and ShowPanel refuses to open in that state. Otherwise
	/// it holds 0 waiting to begin, 1 not signed up, 2 challenging, 3 challenge over, or 4 match
	/// over.
	/// </summary>
	private int m_iCurStatus = -1;
	/// <summary>
	/// Upper rank bound of each tier, in tier order: 1, 2 and 3, then the five server ranks.
	/// </summary>
	private List<int> m_lisRankLev = new List<int>();

	public override void Start() 
	{
		base.Start();
		// The award sprite is only a template for Init to clone, so it is hidden along with the
		// panel itself.
		award.gameObject.SetActive(false);
		gameObject.SetActive(false);
		
		UIScrollView scrollView = award_panel.gameObject.GetComponent<UIScrollView>();
        // Recomputes arrow visibility whenever the user finishes dragging the award list.
        scrollView.onDragFinished = CheckCurPos;
	}

	public void Init()
	{
		// init rank time
		DateTime dtNow = DateTime.Now;
		rank_time_lab.text = dtNow.Month.ToString() + "月" + dtNow.Day + "日排行";

		// Maps Sunday to 7 so the week runs Monday 1 to Sunday 7; for a Wednesday (3) the range is
		// today minus 2 days to today plus 4.
		int iDayOfWeek = 0;
		if (dtNow.DayOfWeek == DayOfWeek.Sunday)
		{
			iDayOfWeek = 7;
		}
		else
		{
			iDayOfWeek = (int)dtNow.DayOfWeek;
		}
		DateTime dtFirstDayOfWeek = dtNow.AddDays(1 - iDayOfWeek);
		DateTime dtLastDayOfWeek = dtNow.AddDays(7 - iDayOfWeek);
		week_rank_time_lab.text = dtFirstDayOfWeek.Month.ToString() + "." + dtFirstDayOfWeek.Day
									+ " - " + dtLastDayOfWeek.Month + "." + dtLastDayOfWeek.Day;

		string szPicName = string.Empty;
		for (int i = 0; i < AWARD_LEVEL_COUNT; i++)
		{
			// Each clone is parented under the grid; the grid lays them out once RefreshRankLev
			// sets repositionNow.
			awards[i] = Instantiate(award.gameObject);
			awards[i].transform.parent = award_list.transform;
			awards[i].transform.localPosition = new Vector3(1, 1, 1);
			awards[i].transform.localScale = new Vector3(1, 1, 1);
			awards[i].name = "award_" + i;
			awards[i].gameObject.SetActive(true);

			MatchAttribute matchAttr = BY_MatchProfiles.GetMatchAttrByOrder(i);
			if (BY_PropManage.CheckPropIfGunBase(matchAttr.m_iAwardType)) // 这是一个炮倍奖励
            {
				// 枪奖励
				awards[i].transform.Find("card_award_spr").gameObject.SetActive(false);
				szPicName = "gunBg_" + matchAttr.m_iAwardType;
				GameTools.SetPicUISprite(awards[i].transform.Find("gun_award_spr").gameObject.GetComponent<UISprite>(), szPicName);
			}
			else if (BY_PropManage.IsJdCard(matchAttr.m_iAwardType))
			{
				// 话费券类
				awards[i].transform.Find("gun_award_spr").gameObject.SetActive(false);
				int iValue = BY_PropManage.GetJdCardValue(matchAttr.m_iAwardType);
				UISprite jdSpr = awards[i].transform.Find("card_award_spr").gameObject.GetComponent<UISprite>();
				GameTools.SetPicUISprite(jdSpr, GetJdCardSpriteNameByValue(iValue));
				GameTools.SetPicUISprite(jdSpr.transform.Find("price_spr").gameObject.GetComponent<UISprite>(), "qp_match_telephonebill" + iValue);
			}
			else
			{
				Debug.Log("get wrong award type!");
				// An unrecognised award type stops the loop, so later tiers are never created and
				// the rank request below is not sent.
				return ;
			}

			awards[i].transform.Find("award_describe_lab").gameObject.GetComponent<UILabel>().text = matchAttr.m_szAwardDescribe;
			// Cached so RefreshRankData can write names and points without searching the hierarchy
			// again.
			name_labs[i] =  awards[i].transform.Find("name_lab").gameObject.GetComponent<UILabel>();
			point_labs[i] =  awards[i].transform.Find("point_lab").gameObject.GetComponent<UILabel>();
			no_rank_tips[i] = awards[i].transform.Find("no_rank_tip").gameObject;
		}

		// 请求排行数据
		MatchReq matchReq = new MatchReq();
		// Asks the server for rank data; the reply is expected to come back through
		// RefreshRankData.
		matchReq.cPos = (byte)(GDUtil.myPlay as BY_GamePlayerNode).m_iTableNumExtra;
		DispatcherUtil.SendMsg(56, matchReq, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
    }

	/// <summary>
	/// Maps a card value to its sprite; values other than 600 and 300 fall back to the same sprite
	/// as 1000.
	/// </summary>
	private string GetJdCardSpriteNameByValue(int iValue)
	{
		switch (iValue)
		{
		case 1000:
			return "qp_match_JDcard3";  // 1000元
		case 600:
			return "qp_match_JDcard2";  // 600元 
		case 300:
			return "qp_match_JDcard1";  // 300元 
		default:
			return "qp_match_JDcard3";
		}
	}

	public int GetCurMatchState()
	{
		return m_iCurStatus;
	}

	
	/// <summary>
	/// Opening tween: scales from half size with ease-in-out over 0.3 seconds.
	/// </summary>
	protected override bool SetScaleTween(ref float scaleX, ref float scaleY, ref float duration, ref UITweener.Method method)
	{
		scaleX = 0.5f;
		scaleY = 0.5f;
		duration = 0.3f;
		method = UITweener.Method.EaseInOut;
		return true;
	}

	protected override bool SetAlphaTween(ref float startAlpha, ref float endAlpha, ref float duration, ref UITweener.Method method)
	{
		startAlpha = 0f;
		endAlpha = 1f;
		duration = 0.3f;
		method = UITweener.Method.EaseInOut;
		return true;
	}

	/// <summary>
	/// Converts the server's match status into the local status code, updating the buttons first.
	/// For status 1 it splits on sign-up count and remaining shots. The award pool panel then
	/// receives the same code.
	/// </summary>
	public void RefreshUserData(int iMatchStatus)
	{
		BY_GamePlayerNode board = GDUtil.myPlay as BY_GamePlayerNode;
		switch (iMatchStatus)
		{
        case 0: // 比赛未开始，显示等待开赛
			SetStatusWaitBegin();
			m_iCurStatus = 0;
			break;
        case 1: // 已开赛
			if (board.m_iMatchSignUpCount > 0)  // 已报名，先改状态，等排行榜请求后再检查是否进入复赛
			{
				if (board.m_iMatchLeftShotNum > 0) // 有次数，显示挑战中
				{
					SetStatusChallaging();
					m_iCurStatus = 2;
				}
				else // 次数用光了，显示挑战结束，可以复赛
				{
					SetStatusChallageOver();
					m_iCurStatus = 3;
				}
			}
			else // 未报名，显示未报名
			{
				SetStatusWaitSign();
				m_iCurStatus = 1;
			}
			break;
		case 2: 	// 比赛已结束，显示等待下一场比赛  和 无法复赛
			SetStatusMatchOver();
			m_iCurStatus = 4;
			break;
		default:
			Debug.Log("Get wrong Match Status : " + iMatchStatus);
			// Returns before notifying the award pool panel, so m_iCurStatus keeps its previous
			// value.
			return ;
		}

		BY_UIMediator.Instance.m_awardPoolPanel.SetCurMatchStatus(m_iCurStatus);
	}

	/// <summary>
	/// Applies one rank reply: the player's own rank, the tier bounds, the names and points for all
	/// eight tiers, and the weekly champion.
	/// </summary>
	public void RefreshRankData(MatchRankInfo matchRankInfo)
	{
		// 设置自己的排名
		if (matchRankInfo.usCurSelfRank <= 0)
		{
			player_rank_lab.gameObject.SetActive(false);
			rank_tip_lab.gameObject.SetActive(true);
			if (m_iCurStatus == 0)
			{
				rank_tip_lab.text = "暂无排名";
			}
			else
			{
				rank_tip_lab.text = "暂未入榜";
			}
			rank_tip_lab.gameObject.SetActive(false);
		}
		else
		{
			player_rank_lab.gameObject.SetActive(true);
			rank_tip_lab.gameObject.SetActive(false);
			player_rank_lab.text = matchRankInfo.usCurSelfRank.ToString();
		}

		
		// 排行区间，如果排名数据与当前内存里的对应不上，则需要刷新区间
		bool bIsNeedRefightRankLev = false;
		// Until the first reply arrives the list is empty, so a rebuild is forced. After that,
		// only a change in one of the five server bounds triggers it.
		if (m_lisRankLev.Count < AWARD_LEVEL_COUNT)
		{
			bIsNeedRefightRankLev = true;
		}
		else
		{
			for (int i = 0; i < AWARD_LEVEL_COUNT - SINGLE_LEVEL_COUNT; i++)
			{
				if (m_lisRankLev[i + SINGLE_LEVEL_COUNT] != matchRankInfo.usRank[i])
				{
					bIsNeedRefightRankLev = true;
					break;
				}
			}
		}
		if (bIsNeedRefightRankLev)
		{
			m_lisRankLev.Clear();
			if (m_lisRankLev.Count <= 0)
			{
				for (int i = 0; i < SINGLE_LEVEL_COUNT; i++)
				{
					m_lisRankLev.Add(i + 1);
				}
				// For example, server ranks 10, 20, 50, 100 and 200 give bounds 1, 2, 3, 10, 20,
				// 50, 100, 200.
				for (int i = 0; i < AWARD_LEVEL_COUNT - SINGLE_LEVEL_COUNT; i++)
				{
					m_lisRankLev.Add((int)matchRankInfo.usRank[i]);
				}
			}
			RefreshRankLev();
		}

		// 排行版玩家昵称
		name_labs[0].text = BY_Stringutil.ReduceSurplus(matchRankInfo.szPlayerNameOne);
		name_labs[1].text = BY_Stringutil.ReduceSurplus(matchRankInfo.szPlayerNameTwo);
		name_labs[2].text = BY_Stringutil.ReduceSurplus(matchRankInfo.szPlayerNameThree);
		name_labs[3].text = "第" + matchRankInfo.usRank[0] + "名积分";
		name_labs[4].text = "第" + matchRankInfo.usRank[1] + "名积分";
		name_labs[5].text = "第" + matchRankInfo.usRank[2] + "名积分";
		name_labs[6].text = "第" + matchRankInfo.usRank[3] + "名积分";
		name_labs[7].text = "第" + matchRankInfo.usRank[4] + "名积分";
		// 排行版玩家积分
		for (int i = 0; i < AWARD_LEVEL_COUNT; i++)
		{
			// A tier without points hides its name and score; the no-rank tip appears only once
			// the status is past waiting to begin (code 1 or higher).
			if (matchRankInfo.uiRankPoint[i] <= 0)
			{
				name_labs[i].gameObject.SetActive(false);
				point_labs[i].gameObject.SetActive(false);
				if (m_iCurStatus < 1)
				{
					no_rank_tips[i].gameObject.SetActive(false);
				}
				else
				{
					no_rank_tips[i].gameObject.SetActive(true);
				}
			}
			else
			{
				name_labs[i].gameObject.SetActive(true);
				point_labs[i].gameObject.SetActive(true);
				no_rank_tips[i].gameObject.SetActive(false);
				point_labs[i].text = matchRankInfo.uiRankPoint[i].ToString();
			}
		}

		// 周冠军玩家昵称
		if (matchRankInfo.uiChampionPoint <= 0)
		{
			week_rank_name_lab.gameObject.SetActive(false);
			week_rank_point_lab.gameObject.SetActive(false);
			no_week_rank_lab.gameObject.SetActive(true);
		}
		else
		{
			week_rank_name_lab.gameObject.SetActive(true);
			week_rank_point_lab.gameObject.SetActive(true);
			no_week_rank_lab.gameObject.SetActive(false);
			week_rank_name_lab.text = matchRankInfo.szPlayerNameChampion;
			week_rank_point_lab.text = matchRankInfo.uiChampionPoint.ToString();
		}
	}


	/// <summary>
	/// Writes the tier captions from m_lisRankLev, so it must run after the list holds all eight
	/// bounds.
	/// </summary>
	private void RefreshRankLev()
	{
		// 前三名用图片 单独显示
		for (int i = 0; i < SINGLE_LEVEL_COUNT; i++)
		{
			UISprite no = awards[i].transform.Find("award_rank_spr").gameObject.GetComponent<UISprite>();
			no.gameObject.SetActive(true);
			GameTools.SetPicUISprite(no, "qp_matchMainUI_no" + m_lisRankLev[i]);
			GameTools.SetPicUISprite(no.transform.Find("rank_spr").gameObject.GetComponent<UISprite>(), "qp_matchMainUI_icon" + m_lisRankLev[i]);
			awards[i].transform.Find("award_rank_lab").gameObject.SetActive(false);
		}

		// 第四名开始使用文本去显示
		for (int i = SINGLE_LEVEL_COUNT; i < AWARD_LEVEL_COUNT; i++)
		{
			awards[i].transform.Find("award_rank_spr").gameObject.SetActive(false);
			UILabel rank = awards[i].transform.Find("award_rank_lab").gameObject.GetComponent<UILabel>();
			rank.pivot = UIWidget.Pivot.Center;
			// A range tier starts one above the previous bound; with bounds 3 and 10 the fourth
			// tier reads "4-10".
			rank.text = (m_lisRankLev[i - 1] + 1) + "-" + m_lisRankLev[i] + "  ";
			rank.pivot = UIWidget.Pivot.Right;
			rank.transform.Find("award_rank_ming_lab").localPosition = new Vector3(0, 1, 0);
		}

		award_list.repositionNow = true;
	}

	/// <summary>
	/// Returns false without showing when the status is unknown, the panel is already open, a
	/// sign-up request is pending, the result panel is visible, or the player has points but no
	/// shots left. Hiding always succeeds.
	/// </summary>
	public bool ShowPanel(bool bIsShow = true)
	{
		// 显示，检查状态是否已获取，未获取返回
		if (bIsShow)
		{
			BY_GamePlayerNode board = GDUtil.myPlay as BY_GamePlayerNode;
			if (m_iCurStatus == -1 || gameObject.activeSelf || board.m_bAlreadySignUpReq)
			{
				return false;
			}

			if (UI_MatchResultPanel.self != null && UI_MatchResultPanel.self.gameObject.activeSelf)
			{
				return false;
			}

            if (board.m_iMatchLeftShotNum <= 0 && board.m_iMatchCurPoint > 0)
            {
                return false;
            }

			// Rank data is refreshed on each open except while waiting for the match to begin.
			if (m_iCurStatus != 0)
			{
				MatchReq matchReq = new MatchReq();
				matchReq.cPos = (byte)(GDUtil.myPlay as BY_GamePlayerNode).m_iTableNumExtra;
				DispatcherUtil.SendMsg(56, matchReq, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
			}

			player_point_lab.text = (GDUtil.myPlay as BY_GamePlayerNode).m_iMatchHighestPoint.ToString();
            // Springs the award list back to its left end before recomputing the arrows.
            SpringPanel.Begin(award_panel.gameObject, new Vector3(0, 0, 0), 100f);
            CheckCurPos();
			EnterScene();
		}
		else
		{
			LeaveScene();
		}

		return true;
    }

	private void SetStatusWaitBegin()
	{
		matching_spr.gameObject.SetActive(false);
		sign_up_btn.gameObject.SetActive(true);
		sign_up_btn.gameObject.SetActive(false);
		btn_Start.gameObject.SetActive(true);
		sign_up_lab.gameObject.SetActive(true);
		resign_up_lab.gameObject.SetActive(false);
		continue_match_lab.gameObject.SetActive(false);
		matchNoChance_spr.gameObject.SetActive(false);
	}

	private void SetStatusWaitSign()
	{
		matching_spr.gameObject.SetActive(false);
		sign_up_btn.gameObject.SetActive(true);
		sign_up_btn.gameObject.SetActive(false);
		btn_Start.gameObject.SetActive(true);
		sign_up_lab.gameObject.SetActive(true);
		resign_up_lab.gameObject.SetActive(false);
		continue_match_lab.gameObject.SetActive(false);
		matchNoChance_spr.gameObject.SetActive(false);
	}

	private void SetStatusChallaging()
	{
		if ((GDUtil.globalParams as BY_GameGlobalParam).m_iRoomType == BY_GlobalData.SERVER_ROOM_TYPE.ROOM_MATCH)
		{
			matching_spr.gameObject.SetActive(true);
			sign_up_btn.gameObject.SetActive(false);
			btn_Start.gameObject.SetActive(false);
			matchNoChance_spr.gameObject.SetActive(false);
		}
		else
		{
			matching_spr.gameObject.SetActive(false);
			sign_up_btn.gameObject.SetActive(true);
			sign_up_btn.gameObject.SetActive(false);
			btn_Start.gameObject.SetActive(true);
			sign_up_lab.gameObject.SetActive(false);
			resign_up_lab.gameObject.SetActive(false);
			continue_match_lab.gameObject.SetActive(true);
			matchNoChance_spr.gameObject.SetActive(false);
		}
	}

	private void SetStatusChallageOver()
	{
		matching_spr.gameObject.SetActive(false);
		sign_up_btn.gameObject.SetActive(true);
		sign_up_btn.gameObject.SetActive(false);
		btn_Start.gameObject.SetActive(true);
		sign_up_lab.gameObject.SetActive(false);
		resign_up_lab.gameObject.SetActive(true);

		continue_match_lab.gameObject.SetActive(false);
		matchNoChance_spr.gameObject.SetActive(false);


		BY_GamePlayerNode board = GDUtil.myPlay as BY_GamePlayerNode;
		if (board.m_iMatchSignUpCount < BY_MatchProfiles.GetMatchConf().m_iMaxSignUpCount)
		{
			int iSignUpValue = board.GetMatchSignUpCost();
			resign_cost_lab.text = iSignUpValue.ToString();
		}
		else
		{
			sign_up_btn.gameObject.SetActive(false);
			matchNoChance_spr.gameObject.SetActive(true);
		}
	}

	private void SetStatusMatchOver()
	{
		matching_spr.gameObject.SetActive(false);
		sign_up_btn.gameObject.SetActive(true);
		sign_up_btn.gameObject.SetActive(false);
		btn_Start.gameObject.SetActive(true);
		sign_up_lab.gameObject.SetActive(true);
		resign_up_lab.gameObject.SetActive(false);
		continue_match_lab.gameObject.SetActive(false);
		matchNoChance_spr.gameObject.SetActive(false);
	}

	/// <summary>
	/// Routes clicks: both sign-up buttons go through the status switch, and both close buttons
	/// hide the panel.
	/// </summary>
	override protected void OnClick(GameObject go)
	{
		if (go == sign_up_btn.gameObject || go == btn_Start.gameObject)
		{
			HandleClickSignUp();
		}
		else if (go == rule_spr.gameObject)
		{
			UIManager.OpenUI("1104");
		}
		else if (go == close_btn.gameObject || go == btn_Close.gameObject)
		{
			ShowPanel(false);	
		}
		else if (go == left_arrow_spr.gameObject)
		{
			MoveAwardShow(false);
		}
		else if (go == right_arrow_spr.gameObject)
		{
			MoveAwardShow(true);
		}
	}

	/// <summary>
	/// The message shown or the action taken depends on m_iCurStatus; an unknown code does nothing.
	/// </summary>
	private void HandleClickSignUp()
	{
		string openTime = BY_MatchProfiles.GetMatchConf().m_szOpenTime;
		switch (m_iCurStatus)
		{
		case 0: // 	 等待开赛，点击时提示比赛开始时间
			BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_097", new object[] { openTime }), null);
			break;
		case 1: // 	未报名状态，点击时报名
			SignUp();
			break;
		case 2: // 	挑战中状态，点击时跳转到游戏
			InsideMsgUtil.SendInsideMsg("gotoMatch", null, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey); 
			break;
		case 3: // 	挑战结束状态，点击时报名
			SignUp();
			break;
		case 4: // 	比赛结束，点击时提示比赛开始时间
			BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_098", new object[] { openTime }), null);
			break;
		}
	}

	/// <summary>
	/// Checks run in order: minimum bet of 100, sign-up limit, balance against the cost, and
	/// finally a pending request. Only the last branch sends a sign-up message.
	/// </summary>
	public void SignUp()
	{
		BY_GamePlayerNode board = GDUtil.myPlay as BY_GamePlayerNode;
		int iSignUpValue = board.GetMatchSignUpCost();

		if (board.m_iCurMaxBetValue < 100)
		{
			BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_099", new object[] { 100 }), null);
		}
		else if (board.m_iMatchSignUpCount >= BY_MatchProfiles.GetMatchConf().m_iMaxSignUpCount)
		{
			BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_100"), null, null, true);
		}
		// 报名需要消耗U币，U币不足则充值
		else if (board.m_iIntegral < iSignUpValue)
		{
			BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_101"), null, ShowChargeGemPanel, true);
			// The panel is hidden so the recharge prompt, which can open the charge panel, is not
			// covered.
			ShowPanel(false);
		}
		else if (!board.m_bAlreadySignUpReq)  // 发送报名消息
		{
			MatchSignUp signUp = new MatchSignUp();
			signUp.cPos = (byte)board.m_iTableNumExtra;
			signUp.cCostType = 1;
			signUp.uiCostNum = (uint)iSignUpValue;
			DispatcherUtil.SendMsg(59, signUp, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
			// 发送报名请求后，界面状态会发生变化，设置该状态值，防止报名响应OK前界面闪烁
			board.m_bAlreadySignUpReq = true;
			ShowPanel(false);
		}
	}

	public void ShowChargeGemPanel()
	{
		UI_PayWait.ShowRedGemCharge();
	}

	/// <summary>
	/// Returns the index of the first tier whose upper bound is at least iRank, or -1 for
	/// non-positive ranks or ranks beyond the last bound. With bounds 1, 2, 3, 10, 20, rank 15
	/// gives 4.
	/// </summary>
	public int GetRankLev(int iRank)
	{
		if (iRank <= 0)
		{
			return -1;
		}

		for (int i = 0; i < m_lisRankLev.Count; i++)
		{
			if (iRank <= m_lisRankLev[i])
			{
				return i;
			}
		}

		return -1;
	}

	/// <summary>
	/// Moves the list one 180-unit step and clamps it; starting from -800, a right move gives -980,
	/// which is clamped to -897.
	/// </summary>
	private void MoveAwardShow(bool bIsRight)
	{
		float iMoveX = award_panel.transform.localPosition.x;
		if (bIsRight)
		{
			iMoveX -= 180;
			if (iMoveX < SCROLL_MIN)
			{
				iMoveX = SCROLL_MIN;
			}
		}
		else
		{
			iMoveX += 180;
			if (iMoveX > SCROLL_MAX)
			{
				iMoveX = SCROLL_MAX;
			}
		}
		
        SpringPanel.Begin(award_panel.gameObject, new Vector3(iMoveX, 0f, 0f), 50f);
        // The spring needs time to move the panel, so the arrows are rechecked after 0.2 seconds.
        Invoke("CheckCurPos", 0.2f);
	}

	public void CheckCurPos()
	{
        // Drops any pending delayed call so a drag and a click do not both run the check.
        CancelInvoke("CheckCurPos");

        int iCheckPosX = (int)award_panel.transform.localPosition.x;

		// The left arrow hides at the left end (x at or above SCROLL_MAX), and the right arrow
		// hides at the right end (x at or below SCROLL_MIN).
		if (iCheckPosX>= SCROLL_MAX)
			left_arrow_spr.gameObject.SetActive(false);
		else
			left_arrow_spr.gameObject.SetActive(true);

		if (iCheckPosX <= SCROLL_MIN)
			right_arrow_spr.gameObject.SetActive(false);
		else
			right_arrow_spr.gameObject.SetActive(true);
			
		right_arrow_spr.gameObject.SetActive(false);
    }
}
}
