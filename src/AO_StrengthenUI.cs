/*
 * Lets the player raise six strengthenings by paying beans, one HTTP request per upgrade. Levels
 * live in AO_Param.lvArr_Strengthen at index type - 1, and costs come from AO_StrengthenDataConf
 * asked for the level above the current one, where a null answer means the top level. ShowUI
 * copies the bean count from the player's props into AO_Param.bean_Cur, and OnClick, Refresh and
 * the reply handler all work from that copy. The static isSending flag blocks upgrade clicks from
 * send until the reply is handled.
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
/// Strengthen panel ("165") of the AdvanceOn mode: one row per strengthening with its level and
/// the beans the next level costs; an upgrade is a FISH_STRENGTHEN request.
/// </summary>
public class AO_StrengthenUI : BY_BasePanel
{
    private const string TAG = "AO_StrengthenUI ";

    public static AO_StrengthenUI self;

    public UIButton btn_close;
    public UILabel lab_bean;

    /// <summary>
    /// Row index i stands for strengthen type i + 1, so rows row_1 to row_6 are types 1 to 6.
    /// </summary>
    private const int TYPE_COUNT = 6;
    private GameObject[] btn_upArr = new GameObject[TYPE_COUNT];
    private UILabel[] lab_lvArr = new UILabel[TYPE_COUNT];
    private UILabel[] lab_costArr = new UILabel[TYPE_COUNT];

    /// <summary>
    /// Set by SendStrengthen, cleared by ShowUI and by the reply handler.
    /// </summary>
    private static bool isSending = false;

    /// <summary>
    /// Request body for FISH_STRENGTHEN: header, then the type being raised.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MsgStrengthenReqDef
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int iType;
    }

    /// <summary>
    /// Reply to an upgrade; iLv is the new level and iBean the bean total after paying.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MsgStrengthenResDef
    {
        public int iResult;
        public int iType;
        public int iLv;
        public int iBean;
    }

    /// <summary>
    /// Each row must have children btn_up, lab_lv and lab_cost; AddClick routes the up buttons to
    /// OnClick.
    /// </summary>
    public override void Awake()
    {
        self = this;
        base.Awake();
        for (int i = 0; i < TYPE_COUNT; i++)
        {
            Transform row = transform.FindChild("row_" + (i + 1));
            btn_upArr[i] = row.FindChild("btn_up").gameObject;
            lab_lvArr[i] = row.FindChild("lab_lv").GetComponent<UILabel>();
            lab_costArr[i] = row.FindChild("lab_cost").GetComponent<UILabel>();
            AddClick(btn_upArr[i]);
        }
    }

    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
        isSending = false;
        // The beans are prop 53 among the player's props.
        AO_Param.bean_Cur = GDUtil.myPlay.GetPropNum(BY_PropManage.g_Bean);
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

    protected override void OnClick(GameObject go)
    {
        if (go == btn_close.gameObject)
        {
            UIManager.HideUI("165");
            return;
        }
        if (isSending)
        {
            return;
        }
        for (int i = 0; i < TYPE_COUNT; i++)
        {
            if (go != btn_upArr[i])
            {
                continue;
            }
            AO_StrengthenData.Type_AO_Strengthen type = (AO_StrengthenData.Type_AO_Strengthen)(i + 1);
            // Looks up the level above the current one, e.g. at level 2 it asks for level 3 and
            // its cost.
            AO_StrengthenData next = AO_StrengthenDataConf.GetStrengthenData(type, AO_Param.lvArr_Strengthen[i] + 1);
            // At the top level there is nothing to buy, and beans are not lent.
            if (next == null)
            {
                return;
            }
            // E.g. 80 beans against a 100-bean next level shows the alert and sends nothing.
            if (AO_Param.bean_Cur < next.costBean)
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_700"));
                return;
            }
            SendStrengthen(i + 1);
            return;
        }
    }

    /// <summary>
    /// A row at its top level shows MAX as its cost and hides its up button.
    /// </summary>
    private void Refresh()
    {
        lab_bean.text = AO_Param.bean_Cur.ToString();
        for (int i = 0; i < TYPE_COUNT; i++)
        {
            int lv = AO_Param.lvArr_Strengthen[i];
            lab_lvArr[i].text = lv.ToString();
            AO_StrengthenData next = AO_StrengthenDataConf.GetStrengthenData((AO_StrengthenData.Type_AO_Strengthen)(i + 1), lv + 1);
            lab_costArr[i].text = next == null ? "MAX" : next.costBean.ToString();
            btn_upArr[i].SetActive(next != null);
        }
    }

    public static void SendStrengthen(int type)
    {
        CPrint.printString(TAG + "SendStrengthen type=" + type);
        // Set before sending; it stays set until NetResultDo_Strengthen runs.
        isSending = true;
        MsgStrengthenReqDef req = new MsgStrengthenReqDef();
        req.iType = type;
        BY_LbHttpMsgReq.HttpSendMsg((byte)PokerEProtocol.FISH_STRENGTHEN, req);
    }

    /// <summary>
    /// On success the strengthening takes the new level and the bean total is replaced.
    /// </summary>
    public void NetResultDo_Strengthen(byte[] pMsg)
    {
        isSending = false;
        int iOffset = 0;
        MsgStrengthenResDef res = XConvert.ToObject<MsgStrengthenResDef>(pMsg, ref iOffset);
        // Rejects a failure or a type outside 1 to 6, which would index past lvArr_Strengthen.
        if (res.iResult != 0 || res.iType < 1 || res.iType > TYPE_COUNT)
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_700"));
            return;
        }
        AO_Param.lvArr_Strengthen[res.iType - 1] = res.iLv;
        // The gap between the old local count and the server's total is taken from the player's
        // props, e.g. 500 before and 380 after uses 120 beans; this must run before bean_Cur is
        // overwritten.
        GDUtil.myPlay.UseProp(BY_PropManage.g_Bean, AO_Param.bean_Cur - res.iBean);
        AO_Param.bean_Cur = res.iBean;
        if (UI_Lb_Top.self != null)
        {
            // Passes the bean prop id with the new total to the lobby top bar when it exists.
            UI_Lb_Top.self.SetMoneyEtc(53, AO_Param.bean_Cur);
        }
        Refresh();
    }
}
