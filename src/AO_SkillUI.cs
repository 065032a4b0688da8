/*
 * Lets the player raise four skills with skill points and wipe them back for diamonds, each action
 * being one lobby HTTP request. A click is first checked against AO_SkillData and AO_Param, and
 * only then sent; the static isSending flag then blocks further learn and reset clicks until
 * NetResultDo_Skill or SkillReset parses the reply. Those reply handlers are static, so they
 * update the shared skill state even while the panel is closed, and they redraw through self only
 * when a panel exists. Refresh reads nothing but that shared state, so it is the one place the
 * rows are redrawn.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.Model.Msg;
using PokerCommon.Util;
using PokerUtil;

/// <summary>
/// Skill centre ("166") of the AdvanceOn mode: learning a level of a skill spends a skill point
/// (FISH_SKILL_CENTER); a reset gives the points back for diamonds (FISH_SKILL_RESET).
/// </summary>
public class AO_SkillUI : BY_BasePanel
{
    /// <summary>
    /// Prefix for the CPrint log lines written by the send methods.
    /// </summary>
    private const string TAG = "AO_SkillUI ";

    /// <summary>
    /// Set in Awake and cleared in DestroyUI; the static reply handlers refresh the panel through
    /// it only when it is not null.
    /// </summary>
    public static AO_SkillUI self;

    public UIButton btn_close;
    public UIButton btn_reset;
    public UILabel lab_point;

    /// <summary>
    /// Row index i stands for skill type i + 1, so rows skill_1 to skill_4 are types 1 to 4.
    /// </summary>
    private const int SKILL_COUNT = 4;
    private GameObject[] btn_learnArr = new GameObject[SKILL_COUNT];
    private UILabel[] lab_lvArr = new UILabel[SKILL_COUNT];

    /// <summary>
    /// Static because the static send methods set it. ShowUI clears it, so reopening the panel
    /// always accepts clicks again even if no reply came.
    /// </summary>
    private static bool isSending = false;

    /// <summary>
    /// Request body for FISH_SKILL_CENTER; sequential layout keeps the fields in declared order,
    /// header first and then the skill type.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MsgSkillLearnReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iSkillType;
    }

    /// <summary>
    /// Reply to a learn request, read field by field in declared order; iResult 0 is success and
    /// iSkillPoint is the point total after learning.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MsgSkillLearnResDef
    {
        public int iResult;
        public int iSkillType;
        public int iLv;
        public int iSkillPoint;
    }

    /// <summary>
    /// The reset request carries only the message header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MsgSkillResetReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
    }

    /// <summary>
    /// Reply to a reset: result code, the point total after the reset and the diamond total after
    /// paying.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MsgSkillResetResDef
    {
        public int iResult;
        public int iSkillPoint;
        public int iDiamond;
    }

    /// <summary>
    /// Each row skill_1 to skill_4 must have children btn_learn and lab_lv; AddClick routes the
    /// learn buttons to OnClick.
    /// </summary>
    public override void Awake()
    {
        self = this;
        base.Awake();
        for (int i = 0; i < SKILL_COUNT; i++)
        {
            Transform row = transform.FindChild("skill_" + (i + 1));
            btn_learnArr[i] = row.FindChild("btn_learn").gameObject;
            lab_lvArr[i] = row.FindChild("lab_lv").GetComponent<UILabel>();
            AddClick(btn_learnArr[i]);
        }
    }

    /// <summary>
    /// isSending is cleared before Refresh so the freshly drawn buttons respond at once.
    /// </summary>
    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
        isSending = false;
        Refresh();
        PlayUIOpenVClose(0);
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

    /// <summary>
    /// Close is checked before isSending, so the panel can always be closed while a request is
    /// pending; reset and learn clicks are dropped until the reply arrives.
    /// </summary>
    protected override void OnClick(GameObject go)
    {
        if (go == btn_close.gameObject)
        {
            UIManager.HideUI("166");
            return;
        }
        if (isSending)
        {
            return;
        }
        if (go == btn_reset.gameObject)
        {
            ResetSkill();
            return;
        }
        for (int i = 0; i < SKILL_COUNT; i++)
        {
            if (go != btn_learnArr[i])
            {
                continue;
            }
            AO_Skill skill = AO_SkillData.GetSkillByType(i + 1);
            // A skill is at its top level once lv reaches timeArr.Length, e.g. three entries allow
            // levels 0 to 3; then, or with no skill data, the click does nothing.
            if (skill == null || skill.timeArr == null || skill.lv >= skill.timeArr.Length)
            {
                return;
            }
            // With no points left an alert shows and nothing is sent.
            if (AO_Param.skillPoint <= 0)
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_701"));
                return;
            }
            // The type sent is the row index plus one.
            SendSkillLearn(i + 1);
            return;
        }
    }

    /// <summary>
    /// A reset costs skillWashSpendDiamond diamonds.
    /// </summary>
    private void ResetSkill()
    {
        // The price is compared with the lobby player's _m_iIntegral; if it is lower an alert
        // shows and no request is sent, and the new total comes only from the reply.
        BY_LbPlayerNode lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
        if (lobbyPlayerNode._m_iIntegral < AO_Param.skillWashSpendDiamond)
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_101"), null, null);
            return;
        }
        SendSkillReset();
    }

    /// <summary>
    /// A skill missing from AO_SkillData shows level 0 and no learn button; otherwise the button
    /// shows only while lv is below timeArr.Length.
    /// </summary>
    private void Refresh()
    {
        lab_point.text = AO_Param.skillPoint.ToString();
        for (int i = 0; i < SKILL_COUNT; i++)
        {
            AO_Skill skill = AO_SkillData.GetSkillByType(i + 1);
            int lv = skill == null ? 0 : skill.lv;
            lab_lvArr[i].text = lv.ToString();
            btn_learnArr[i].SetActive(skill != null && skill.timeArr != null && lv < skill.timeArr.Length);
        }
    }

    /// <summary>
    /// Sets isSending before sending; it stays set until NetResultDo_Skill runs.
    /// </summary>
    public static void SendSkillLearn(int skillType)
    {
        CPrint.printString(TAG + "SendSkillLearn skillType=" + skillType);
        isSending = true;
        MsgSkillLearnReqDef req = new MsgSkillLearnReqDef();
        req.iSkillType = skillType;
        BY_LbHttpMsgReq.HttpSendMsg((byte)PokerEProtocol.FISH_SKILL_CENTER, req);
    }

    public static void SendSkillReset()
    {
        CPrint.printString(TAG + "SendSkillReset");
        isSending = true;
        BY_LbHttpMsgReq.HttpSendMsg((byte)PokerEProtocol.FISH_SKILL_RESET, new MsgSkillResetReqDef());
    }

    /// <summary>
    /// On success the skill takes its new level and the points left are replaced.
    /// </summary>
    public static void NetResultDo_Skill(byte[] pMsg)
    {
        // Cleared first, so clicks are accepted again whether the reply reports success or
        // failure.
        isSending = false;
        int iOffset = 0;
        // Fields are read from offset 0 in the order MsgSkillLearnResDef declares them.
        MsgSkillLearnResDef res = XConvert.ToObject<MsgSkillLearnResDef>(pMsg, ref iOffset);
        // A nonzero result only shows an alert; no level or point count changes.
        if (res.iResult != 0)
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_701"));
            return;
        }
        AO_Skill skill = AO_SkillData.GetSkillByType(res.iSkillType);
        if (skill != null)
        {
            // If the type is unknown locally the level is skipped, but the point total below is
            // still taken.
            skill.lv = res.iLv;
        }
        // The point total is replaced by the server's value, not decremented locally.
        AO_Param.skillPoint = res.iSkillPoint;
        if (self != null)
        {
            self.Refresh();
        }
    }

    /// <summary>
    /// On success every skill is back to level 0, the points are returned and the diamond total
    /// is replaced.
    /// </summary>
    public static void SkillReset(byte[] pMsg)
    {
        isSending = false;
        int iOffset = 0;
        MsgSkillResetResDef res = XConvert.ToObject<MsgSkillResetResDef>(pMsg, ref iOffset);
        if (res.iResult != 0)
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_101"));
            return;
        }
        // Every skill in m_listSkill drops to level 0, whatever its type.
        for (int i = 0; i < AO_SkillData.m_listSkill.Count; i++)
        {
            AO_SkillData.m_listSkill[i].lv = 0;
        }
        AO_Param.skillPoint = res.iSkillPoint;
        BY_LbPlayerNode lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
        if (lobbyPlayerNode != null)
        {
            // The diamond total from the reply overwrites the player's m_iIntegral.
            lobbyPlayerNode.m_iIntegral = res.iDiamond;
        }
        if (UI_Lb_Top.self != null)
        {
            // Pushes the new diamond total to the lobby top bar when that bar exists.
            UI_Lb_Top.self.SetMoneyEtc(1, res.iDiamond);
        }
        if (self != null)
        {
            self.Refresh();
        }
    }
}
