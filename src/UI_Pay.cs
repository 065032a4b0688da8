using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.Common;
using Happy_BuYu.Game;
using Happy_BuYu.GlobalDefine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using Happy_BuYu.UITool;
using PokerCommon.Util;
using PokerData;
using PokerUtil;

/// <summary>
/// 充值商城: one panel for the ids 101 金币, 102 钻石, 103 点券 and 104 兑换 (UIManager shares it
/// between them and sets Num to the page asked for). Coupons are bought with real money through
/// UI_PayWait; gold, diamonds and the month card are exchanged for coupons here; the 104 items
/// are bought with prop 51.
/// </summary>
public class UI_Pay : BY_BasePanel
{
    private const string TAG = "UI_Pay ";

    public static UI_Pay self;

    /// <summary>
    /// Page ids.
    /// </summary>
    public static class UIPayKey
    {
        public const string Gold = UI_Id.UIId_PayGold;
        public const string Diamond = UI_Id.UIId_PayDiamond;
        public const string Coupon = UI_Id.UIId_PayCoupon;
    }

    /// <summary> prop 51 pays for the 104 items </summary>
    private const int EXCHANGE_PROP_ID = 51;

    public UIButton btn_close;
    public UIGrid grid_Item;
    /// <summary> 商品模板: cloned once per entry, its children are bound by PayItemInfo </summary>
    public GameObject item_Template;

    private List<PayItemInfo> m_lisPayItem = new List<PayItemInfo>();
    private List<GameObject> m_lisItemGo = new List<GameObject>();
    private MessageCallBack m_leaveCallFunc;

    /// <summary> The entry of the coupon exchange waiting for its answer </summary>
    private static ConfInfo_Money m_confInfo_Exchange;

    public static void OpenUI(string num, MessageCallBack leaveCallFunc = null)
    {
        UIManager.OpenUI(num, leaveCallFunc, 0f, 0f);
    }

    #region -->Override Interface
    public override void Awake()
    {
        self = this;
        base.Awake();
        if (item_Template != null)
        {
            item_Template.SetActive(false);
        }
    }

    /// <summary>
    /// objEx is the MessageCallBack run when the panel closes.
    /// </summary>
    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
        m_leaveCallFunc = objEx as MessageCallBack;
        RefreshItems(Num);
    }

    public override void HideUI()
    {
        base.HideUI();
        MessageCallBack leaveCallFunc = m_leaveCallFunc;
        m_leaveCallFunc = null;
        if (leaveCallFunc != null)
        {
            leaveCallFunc();
        }
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        self = null;
    }

    protected override void OnClick(GameObject go)
    {
        CPrint.printString(TAG + "OnClick() go=" + go.name);
        if (btn_close != null && go == btn_close.gameObject)
        {
            HideUI();
            return;
        }
        for (int i = 0; i < m_lisPayItem.Count; i++)
        {
            if (m_lisPayItem[i].btn_Price != null && go == m_lisPayItem[i].btn_Price.gameObject)
            {
                BuyItem(m_lisPayItem[i]);
                return;
            }
        }
    }
    #endregion

    #region 商品
    private void RefreshItems(string num)
    {
        for (int i = 0; i < m_lisItemGo.Count; i++)
        {
            Destroy(m_lisItemGo[i]);
        }
        m_lisItemGo.Clear();
        m_lisPayItem.Clear();
        if (item_Template == null)
        {
            CPrint.printError(TAG + "RefreshItems() item_Template=null");
            return;
        }

        if (num == UIPayKey.Gold)
        {
            AddItems(Conf_Money.confDataArr_Gold, PayItemInfo.Type_ChargeInfo.Type_Gold);
        }
        else if (num == UIPayKey.Diamond)
        {
            AddItems(Conf_Money.confDataArr_Diamond, PayItemInfo.Type_ChargeInfo.Type_Diamond);
        }
        else if (num == UIPayKey.Coupon)
        {
            AddItems(Conf_Money.confDataArr_Coupon, PayItemInfo.Type_ChargeInfo.Type_Coupon);
        }
        else
        {
            AddItem(null, PayItemInfo.Type_ChargeInfo.Type_ExchangeBox, 0);
            AddItem(null, PayItemInfo.Type_ChargeInfo.Type_ExchangeDiamond, 1);
        }

        if (grid_Item != null)
        {
            grid_Item.Reposition();
        }
    }

    private void AddItems(List<ConfInfo_Money> lisConf, PayItemInfo.Type_ChargeInfo type)
    {
        for (int i = 0; i < lisConf.Count; i++)
        {
            AddItem(lisConf[i], type, i);
        }
    }

    private void AddItem(ConfInfo_Money confInfo, PayItemInfo.Type_ChargeInfo type, int index)
    {
        GameObject go = Instantiate(item_Template);
        go.transform.parent = item_Template.transform.parent;
        go.transform.localPosition = item_Template.transform.localPosition;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        m_lisItemGo.Add(go);
        m_lisPayItem.Add(new PayItemInfo(go, confInfo, type, index));
    }

    /// <summary>
    /// Invoked by PayItemInfo once the labels have their text. The price and currency icon of an
    /// entry sit side by side, centred on the price button.
    /// </summary>
    private void SetPricePos_Delay()
    {
        for (int i = 0; i < m_lisPayItem.Count; i++)
        {
            PayItemInfo item = m_lisPayItem[i];
            if (item.lab_Price == null || item.spr_RMB == null)
            {
                continue;
            }
            float fWidth = item.spr_RMB.width + item.lab_Price.width;
            Vector3 pos = item.spr_RMB.transform.localPosition;
            pos.x = -fWidth / 2f + item.spr_RMB.width / 2f;
            item.spr_RMB.transform.localPosition = pos;
            pos = item.lab_Price.transform.localPosition;
            pos.x = -fWidth / 2f + item.spr_RMB.width + item.lab_Price.width / 2f;
            item.lab_Price.transform.localPosition = pos;
        }
    }

    private void BuyItem(PayItemInfo item)
    {
        CPrint.printString(TAG + "BuyItem() type=" + item.type);
        switch (item.type)
        {
            case PayItemInfo.Type_ChargeInfo.Type_Coupon:
                UI_PayWait.StartPay(item.confInfo);
                break;
            case PayItemInfo.Type_ChargeInfo.Type_Gold:
            case PayItemInfo.Type_ChargeInfo.Type_Diamond:
                StartCouponExchange(item.confInfo);
                break;
            case PayItemInfo.Type_ChargeInfo.Type_ExchangeBox:
                BuyWithExchangeProp(item.type, 604);
                break;
            case PayItemInfo.Type_ChargeInfo.Type_ExchangeDiamond:
                BuyWithExchangeProp(item.type, 1);
                break;
        }
    }

    /// <summary>
    /// Buys an exchange goods with prop 51 (HTTP 12); BY_LbMainCommand fetches the props again
    /// when it is done.
    /// </summary>
    private void BuyWithExchangeProp(PayItemInfo.Type_ChargeInfo type, int iGoodsId)
    {
        BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
        SysExchangeAttribute attri = BY_ExchangeProfiles.GetSysBuyAttri(iGoodsId);
        int iHave = myPlay.GetPropNum(EXCHANGE_PROP_ID);
        if (attri == null || iHave < attri.m_iExPrice)
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_699"), string.Empty);
            return;
        }
        BY_LbHttpMsgReq.SendBuyGoodsReq((int)type, iGoodsId, myPlay.GetPropNum(iGoodsId), EXCHANGE_PROP_ID, iHave);
    }
    #endregion

    #region 游客
    /// <summary>
    /// A guest account may only pay where guest paying is switched on; otherwise the player is
    /// asked to sign in properly and true is returned.
    /// </summary>
    public static bool IsGuestAlert()
    {
        if (!BY_GlobalData.IsGuest() || BY_VersionProfiles.IsGuestInfull())
        {
            return false;
        }
        MessageCallBack backLogin = UI_LoginBase.BackLogin;
        if (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Game)
        {
            backLogin = UI_LoginBase.ReturnLogin;
        }
        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_696"), TextLib.GetText("alert_035"), backLogin, true, null, 0, null, 0);
        return true;
    }
    #endregion

    #region 点券兑换
    /// <summary>
    /// Exchanges coupons for a shop entry (gold, diamonds, the month card). Without enough coupons
    /// the coupon page opens instead.
    /// </summary>
    public static void StartCouponExchange(ConfInfo_Money confInfo)
    {
        if (confInfo == null)
        {
            return;
        }
        if (UI_PayWait.isForbidPay)
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_072"), string.Empty, null, false, null, 10, null, false);
            return;
        }
        if (GetCoupon() < confInfo.price)
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_695"), string.Empty);
            OpenUI(UIPayKey.Coupon, null);
            return;
        }

        m_confInfo_Exchange = confInfo;
        CouponExchangeReqDef req = new CouponExchangeReqDef();
        req.iPayId = confInfo.id;
        SendPayMsg(CMDDef.UDP_COUPON_EXCHANGE_RESP, req);
        UI_PayWait.Self.OnExchange(UI_PayWait.FAIL_WAIT_TIME * 2);
    }

    /// <summary>
    /// 点券兑换返回: the lobby takes the new amounts at once; in the fish scene the game server is
    /// asked for them, as after a payment.
    /// </summary>
    public static void NetResultDo_CouponExchange(byte[] pMsg)
    {
        CouponExchangeResDef res = XConvert.ToObject<CouponExchangeResDef>(pMsg);
        CPrint.printString(TAG + "NetResultDo_CouponExchange() iResult=" + res.iResult);
        UI_PayWait.Self.OnExchangeQuit();
        ConfInfo_Money confInfo = m_confInfo_Exchange;
        m_confInfo_Exchange = null;
        if (res.iResult != 0 || confInfo == null)
        {
            BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_695"), string.Empty);
            return;
        }

        Conf_Money.SetBuyTimes(confInfo.id, confInfo.times_Buy + 1);
        if (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Game)
        {
            if (confInfo.id == 50)
            {
                BY_GlobalData.g_iMonthCardRemainDays += UI_PayWait.SUCCESS_WAIT_TIME;
            }
            UI_PayWait.payFrom = UI_PayWait.PayFrom.From_FishScene;
            UI_PayWait.Self.StartCountdown_ToAccount_FishScene(UI_PayWait.FAIL_WAIT_TIME, confInfo);
            return;
        }

        BY_LbPlayerNode myPlay = GDUtil.myPlay as BY_LbPlayerNode;
        int iAddGold = res.iMoneyNum - myPlay.m_iMoney;
        int iAddDiamond = res.iRedGemNum - myPlay.m_iIntegral;
        UI_Lb_Top.self.AddMoneyEtc(0, iAddGold);
        myPlay.SetMoneyOrPropEtc(0, res.iMoneyNum);
        UI_Lb_Top.self.AddMoneyEtc(1, iAddDiamond);
        myPlay.SetMoneyOrPropEtc(1, res.iRedGemNum);
        UI_Lb_Top.self.AddMoneyEtc(2, res.coupon - myPlay.coupon);
        myPlay.SetMoneyOrPropEtc(2, res.coupon);
        if (confInfo.id == 50)
        {
            myPlay.m_iMonthCardRemainDays += UI_PayWait.SUCCESS_WAIT_TIME;
        }
        if (self != null && self.gameObject.activeSelf)
        {
            self.RefreshItems(self.Num);
        }
        BY_AlertPanel.m_instance.Display(UI_PayWait.GetPaySuccessTips(iAddGold, iAddDiamond, 0, confInfo), null, null, false, null, 0, null, false);
    }

    private static int GetCoupon()
    {
        if (BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Game)
        {
            return (GDUtil.myPlay as BY_GamePlayerNode).coupon;
        }
        return (GDUtil.myPlay as BY_LbPlayerNode).coupon;
    }
    #endregion

    /// <summary>
    /// Sends a pay message to the web API of the current scene: the lobby's own in the lobby, the
    /// fish scene's interface server in the game. The reply keeps the message's type.
    /// </summary>
    public static void SendPayMsg(int iMsgType, object obj)
    {
        BY_GameGlobalParam gameParam = GDUtil.globalParams as BY_GameGlobalParam;
        string strKey = (gameParam != null) ? gameParam.m_strFishHttpKey : GDUtil.globalParams.m_strKey;
        DispatcherUtil.SendMsg(iMsgType, obj, strKey);
    }
}
