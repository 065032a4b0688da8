/*
 * Shows the level-up pop-up for the local player. LoadUI opens the panel if no instance exists,
 * Awake records the instance in self, and the panel stays inactive until ShowUI fills it. ShowUI
 * sets the level label from the player's current experience level and fills up to three reward
 * slots from matching id and count arrays. The confirm button hides the panel and reports the
 * close to FishSceneOpenSpecialUI, and DestroyUI clears self so a later LoadUI opens it again.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Game;
using PokerCommon.Util;

/// <summary>
/// Fish-scene level-up pop-up (5003): the player's new level and the rewards of the level
/// (up to three props). Closing it lets the next queued special pop-up open.
/// </summary>
public class UI_LvUp : BY_BasePanel
{
    private const string TAG = "UI_LvUp ";
    public static UI_LvUp self = null;

    public UIButton confirm_btn;
    public UILabel lab_level;
    public UISprite goods0_spr;
    public UILabel goods_num0_lab;
    public UISprite goods1_spr;
    public UILabel goods_num1_lab;
    public UISprite goods2_spr;
    public UILabel goods_num2_lab;

    public static void LoadUI()
    {
        if (self == null)
        {
            UIManager.OpenUI("5003");
        }
        // This also runs right after OpenUI, so if opening has already set self through Awake, the
        // new panel is deactivated at once; an existing panel is deactivated too.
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
    /// objEx is { ushort[] prop ids, ushort[] prop counts }; a count of 0 leaves its slot empty.
    /// </summary>
    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
        object[] arrParam = objEx as object[];
        // Missing or short parameters return after base.ShowUI but before the label, slots and
        // open animation are set, so the panel keeps its old content.
        if (arrParam == null || arrParam.Length < 2)
        {
            return;
        }
        ushort[] arrPropID = arrParam[0] as ushort[];
        ushort[] arrPropNum = arrParam[1] as ushort[];

        BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
        if (lab_level != null && myPlay != null)
        {
            lab_level.text = myPlay.m_iCurExpLevel.ToString();
        }

        // Gathering the three fixed slots into arrays lets one loop handle them; any of them may
        // be unassigned, so each is null-checked.
        UISprite[] arrSpr = new UISprite[] { goods0_spr, goods1_spr, goods2_spr };
        UILabel[] arrLab = new UILabel[] { goods_num0_lab, goods_num1_lab, goods_num2_lab };
        for (int i = 0; i < arrSpr.Length; i++)
        {
            // A slot shows only when both arrays reach index i and its count is above zero.
            // Example: ids {5,7} with counts {2,0} show slot 0 with 2 and hide slots 1 and 2.
            bool bShow = arrPropID != null && arrPropNum != null && i < arrPropID.Length && i < arrPropNum.Length && arrPropNum[i] > 0;
            if (arrSpr[i] != null)
            {
                arrSpr[i].gameObject.SetActive(bShow);
                if (bShow)
                {
                    GameTools.SetGoodsIconUISprite(arrSpr[i], arrPropID[i]);
                }
            }
            if (arrLab[i] != null)
            {
                arrLab[i].gameObject.SetActive(bShow);
                if (bShow)
                {
                    arrLab[i].text = arrPropNum[i].ToString();
                }
            }
        }
        PlayUIOpenVClose(UIOpenClose.eOpen);
    }

    protected override void OnClick(GameObject go)
    {
        if (confirm_btn != null && go == confirm_btn.gameObject)
        {
            // The panel is hidden first, then CloseUI gets the same Num so the queue learns this
            // panel has closed.
            UIManager.HideUI(Num);
            FishSceneOpenSpecialUI.CloseUI(Num);
        }
    }

    public override void HideUI()
    {
        base.HideUI();
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        // Cleared after the base teardown so LoadUI opens the panel again instead of reusing a
        // destroyed instance.
        self = null;
    }
}
