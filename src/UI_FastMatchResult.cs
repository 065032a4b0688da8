using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Game;
using PokerCommon.Util;

/// <summary>
/// Final result of a fast match (160): the player's rank, its prize, match points and shots
/// left when the match ended; confirm leaves the room for the lobby.
/// </summary>
public class UI_FastMatchResult : BY_BasePanel
{
    private const string TAG = "UI_FastMatchResult ";
    public static UI_FastMatchResult self = null;

    public UIButton confirm_btn;
    public UILabel lab_point;
    public UILabel lab_shotNum;
    public UILabel lab_rank;
    public UILabel lab_award;

    /// <summary>
    /// Creates the panel hidden, so the result can show at once when the match ends.
    /// </summary>
    public static void LoadUI()
    {
        if (self == null)
        {
            UIManager.OpenUI("160");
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

    public void ShowResult(FastMatchResultInfo resultInfo)
    {
        BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
        if (myPlay != null)
        {
            if (lab_point != null)
            {
                lab_point.text = myPlay.m_iFastMatchPoint.ToString();
            }
            if (lab_shotNum != null)
            {
                lab_shotNum.text = myPlay.m_iFastMatchLeftShotNum.ToString();
            }
            // The prize is the player's now (0 gold, 1 diamonds, as the newbie tasks' awards); the
            // lobby takes the room's gold and diamonds on the way back.
            if (resultInfo.iAwardID == 0)
            {
                myPlay.AddGold(resultInfo.iAwardNum);
            }
            else if (resultInfo.iAwardID == 1)
            {
                myPlay.AddGem(resultInfo.iAwardNum);
            }
        }
        if (lab_rank != null)
        {
            lab_rank.text = resultInfo.cRank.ToString();
        }
        if (lab_award != null)
        {
            // as speedMatchAttri.GetAwardDes names a prize
            lab_award.text = resultInfo.iAwardNum > 0 ? BY_PropManage.GetPropName(resultInfo.iAwardID) + "X" + resultInfo.iAwardNum : string.Empty;
        }
        gameObject.SetActive(true);
        PlayUIOpenVClose(UIOpenClose.eOpen);
    }

    protected override void OnClick(GameObject go)
    {
        if (confirm_btn != null && go == confirm_btn.gameObject)
        {
            UIManager.HideUI(Num);
            if (BY_GameMain.self != null)
            {
                BY_GameMain.self.ReturnLobby();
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
