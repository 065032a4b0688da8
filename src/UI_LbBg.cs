/*
 * Lobby background panel. LoadUI shows the live instance if there is one; otherwise it asks
 * UIManager to open the prefab under the background camera's anchor. A static self is set on wake
 * and cleared on destroy. A click on the background texture is passed on to the ranking panel.
 */
using Happy_BuYus.Util;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon;
using PokerCommon.Util;
using UnityEngine;

public class UI_LbBg : BY_BasePanel
{

    private const string TAG = "UI_LbBg ";

    public static UI_LbBg self;
    public UITexture tex_Bg;

    private const string pfbName = "UI_LbBg";
    


    public UI_LbBg()
    {
    }

    override public void Awake()
    {
        self = this;
        base.Awake();
    }

    override public void HideUI()
    {
        base.HideUI();
    }

    override public void DestroyUI()
    {
        base.DestroyUI();
        self = null;
    }

    override public void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
    }

    protected override void OnClick(GameObject go)
    {
        CPrint.printString(TAG + "OnClick() go=" + go.name);
        if (go == tex_Bg.gameObject)
        {
            UI_RankingPanel.Click_On_UI_LbBg();
        }
    }

    public static void LoadUI()
    {
        // Because Awake sets self, repeated LoadUI calls reuse the existing panel instead of
        // opening another.
        if (self != null)
        {
            self.ShowUI(null);
            return;
        }
        UIManager.OpenUI("-105", "UIPrefab/Lobby/UI_LbBg", pfbName, "UI_Root/Camera_Lb_Bg/Anchor", "Water");
    }
}
