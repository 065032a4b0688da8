using UnityEngine;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using Sdk;

/// <summary>
/// Game-side UI helpers: pictures from PicLib, goods icons and names from the prop table, label
/// fitting, scroll views and lobby rewards.
/// </summary>
public static class GameTools
{
    private const string TAG = "GameTools ";

    #region 图片
    /// <summary>
    /// Sets a sprite by its PicLib picture name.
    /// </summary>
    public static void SetPicUISprite(this UISprite spr, string strPicName, bool isMakePixelPerfect = true)
    {
        PicLib.SetUISpriteByName(spr, strPicName, isMakePixelPerfect);
    }

    /// <summary>
    /// Sets a texture by its PicLib picture name.
    /// </summary>
    public static void SetPicUITexture(UITexture tex, string strPicName, bool isMakePixelPerfect)
    {
        PicLib.SetUITextureByName(tex, strPicName, isMakePixelPerfect);
    }

    /// <summary>
    /// Sets a sprite to the icon of a goods (prop) id, as the prop table names it.
    /// </summary>
    public static void SetGoodsIconUISprite(this UISprite spr, int iGoodsId, bool isMakePixelPerfect = true)
    {
        PicLib.SetUISpriteByNum(spr, BY_PropManage.GetPropIconName(iGoodsId), isMakePixelPerfect);
    }

    /// <summary>
    /// [0] the goods name, [1] its icon picture number, [2] its description (as the bag shows it).
    /// </summary>
    public static string[] GetGoodsInfoStrArrByNumId(int iGoodsId)
    {
        PropDescription prop = BY_PropManage.GetPropDes(iGoodsId);
        return new string[] { BY_PropManage.GetPropName(iGoodsId), BY_PropManage.GetPropIconName(iGoodsId), prop == null ? string.Empty : prop.GetNoteByIndex(1) };
    }
    #endregion

    #region 奖励
    /// <summary>
    /// Credits a reward to the lobby player: id 0 gold, 1 diamonds, 2 coupons, any other id a
    /// prop; the top bar shows the change. iFrom tells where the reward came from: 2 is the
    /// everyday login gift, which the server gave at the day's first authentication and the top
    /// bar took off its display (EverydayLoginGiftData.PriorityReduceAward_TodayFirstLogin), so it
    /// is only shown ("188"); that panel's confirm puts it back on the top bar
    /// (UI_EverydayLoginGift.PlayLoginAwardAnim).
    /// </summary>
    public static void AddAward_lobby(int iGoodsId, int iCount, int iFrom = 0)
    {
        if (iFrom == 2)
        {
            UIManager.OpenUI(UI_Id.UIId_Lb_ShowAwardUI03, iCount);
            return;
        }
        PokerCommon.Model.GlobalData.FactoryPlayerNode player = GDUtil.myPlay;
        if (iGoodsId == 0)
        {
            player.m_iMoney += iCount;
        }
        else if (iGoodsId == 1)
        {
            player.m_iIntegral += iCount;
        }
        else if (iGoodsId == 2)
        {
            player.coupon += iCount;
        }
        else
        {
            player.AddProp(iGoodsId, iCount);
        }
        if (UI_Lb_Top.self != null)
        {
            UI_Lb_Top.self.AddMoneyEtc(iGoodsId, iCount);
        }
        if (CPrint.isPrint)
        {
            Debug.Log(TAG + "AddAward_lobby() id=" + iGoodsId + ",count=" + iCount + ",from=" + iFrom);
        }
    }
    #endregion

    #region 控件
    /// <summary>
    /// Printed size of the label's text.
    /// </summary>
    public static Vector2 GetUILabelWH(UILabel lab)
    {
        return lab.printedSize;
    }

    /// <summary>
    /// A text wider than fMaxW is cut until it fits in fCutW and ends in "...".
    /// </summary>
    public static void SetLabText_LimitW(UILabel lab, float fMaxW, float fCutW)
    {
        if (lab == null || string.IsNullOrEmpty(lab.text) || lab.printedSize.x <= fMaxW)
        {
            return;
        }
        string str = lab.text;
        while (str.Length > 1)
        {
            str = str.Substring(0, str.Length - 1);
            lab.text = str;
            if (lab.printedSize.x <= fCutW)
            {
                break;
            }
        }
        lab.text = str + "...";
    }

    /// <summary>
    /// The list scrolls only when the table holds more than iShowNum active rows; it is moved back
    /// to its start either way.
    /// </summary>
    public static void SetUIScrollViewScroll(UIScrollView scrollView, Transform table, int iShowNum = 0)
    {
        if (scrollView == null || table == null)
        {
            return;
        }
        int iCount = 0;
        for (int i = 0; i < table.childCount; i++)
        {
            if (table.GetChild(i).gameObject.activeSelf)
            {
                iCount++;
            }
        }
        scrollView.ResetPosition();
        scrollView.enabled = iCount > iShowNum;
    }

    /// <summary>
    /// Moves a right-anchored object out by what the anchor's scale below 1 leaves uncovered of
    /// the 1280-wide design width.
    /// </summary>
    public static void PosAdjust_RightAnchor(Transform anchorParent, GameObject go)
    {
        if (anchorParent == null || go == null || anchorParent.localScale.x == 0f)
        {
            return;
        }
        go.transform.localPosition += new Vector3(1280.0f / anchorParent.localScale.x - 1280.0f, 0f, 0f);
    }

    /// <summary>
    /// Disables (or enables) a button and shows its lock sprite, the child named strLockName, to
    /// match.
    /// </summary>
    public static void ButtonIsDisable(UIButton btn, bool isDisable, string strLockName)
    {
        if (btn == null)
        {
            return;
        }
        btn.isEnabled = !isDisable;
        Transform lockTf = PokerUtil.TransforUtil.GetBone(strLockName, btn.transform);
        if (lockTf != null)
        {
            lockTf.gameObject.SetActive(isDisable);
        }
    }
    #endregion

    #region 字符串
    /// <summary>
    /// The number after the last strTag, e.g. ("spr_continue_3", "_") gives 3.
    /// </summary>
    public static int GetSubStringIntByEndTag(string str, string strTag)
    {
        int index = str.LastIndexOf(strTag);
        return Tools.str2int(index < 0 ? str : str.Substring(index + strTag.Length));
    }
    #endregion
}
