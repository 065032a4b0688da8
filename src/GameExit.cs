/*
 * Handles the exit request, either from inside the fishing game or from the main screen. In game,
 * it first closes whichever of several known panels is open, in a fixed priority. Only when none
 * of them is open does it show an exit or continue alert through BY_AlertPanel. From the main
 * screen it shows either a continue alert or the in-game exit dialog. The static isHitFish
 * switches between these branches, and Clear resets it.
 */
using System;
using Happy_BuYu;
using GlobalVO = Happy_BuYu.GlobalVO;
using Happy_BuYu.Data;
using Happy_BuYu.Game;
using Happy_BuYu.Lobby;
using PokerCommon.Msg;
using PokerCommon.Util;
using UnityEngine;

/// <summary>
/// 游戏退出
/// </summary>
public class GameExit
{
    const string TAG = "GameExit ";
    /// <summary>
    /// Static and shared across scenes; Clear sets it back to false.
    /// </summary>
    public static bool isHitFish = false;//是否在打鱼中

    /// <summary>
    /// 退出游戏 type:0捕鱼里点退出键返回  1 主界面返回
    /// </summary>
    public static void ShowExitGameAlert(int type = 0)
    {
        string str = TextLib.GetText("alert_092");
        if (type == 0)//游戏内
        {
            BY_LbPlayerNode player = GDUtil.myPlay as BY_LbPlayerNode;
            // Nothing happens in game unless the lobby player node exists and currently allows
            // closing windows.
            if (player != null && player.m_bCanCloseWindow)
            {
                if (!isHitFish)
                {//没有打鱼
                    // When not playing, the first open panel in this order is closed, and the
                    // later checks are not reached.
                    if (UI_Forge.self != null && UI_Forge.self.gameObject.activeSelf)//当前页面是UI_Forge
                    {
                        GlobalVO.UIManager.DestroyUI("131");
                    }
                    else if (UI_FastMatchSignUp.self != null && UI_FastMatchSignUp.self.gameObject.activeSelf)
                    {
                        UI_ModeSelect.BackToModeSelect();
                    }
                    else if (UI_MGMessage.self != null && UI_MGMessage.self.gameObject.activeSelf)
                    {
                        UI_MGMessage.self.Close();
                    }
                    else if (UI_Pay.self != null && UI_Pay.self.gameObject.activeSelf)
                    {
                        UI_Pay.self.HideUI();
                    }
                    else if (UI_ModeSelect.index_ModeSelected == UI_ModeSelect.ModeIndex.Index_Common)
                    {
                        UI_ModeSelect.BackToModeSelect();
                    }
                    else
                    {
                        // With zero money the alert uses the player's leave tip and the exit
                        // callback; otherwise it uses the generic text with EnterFish as the
                        // callback.
                        if (player.m_iMoney == 0)
                        {//没金币
                            BY_AlertPanel.m_instance.Display(player.GetLeaveGameTip(), TextLib.GetText("alert_001"), BY_AlertPanel.m_instance.exitGameFun, true, null, 0, null, true);
                        }
                        else
                        {
                            BY_AlertPanel.m_instance.Display(str, TextLib.GetText("alert_001"), EnterFish, true, null, 0, null, 0);
                        }
                    }
                }
                else
                {//打鱼中
                    // While playing, the leave tip replaces the generic text. Common mode returns
                    // to mode selection before any open panel is checked.
                    str = player.GetLeaveGameTip();
                    if (UI_ModeSelect.index_ModeSelected == UI_ModeSelect.ModeIndex.Index_Common)
                    {
                        UI_ModeSelect.BackToModeSelect();
                    }
                    else if (UI_Forge.self != null && UI_Forge.self.gameObject.activeSelf)//当前页面是UI_Forge
                    {
                        GlobalVO.UIManager.DestroyUI("131");
                    }
                    else if (UI_FastMatchSignUp.self != null && UI_FastMatchSignUp.self.gameObject.activeSelf)
                    {
                        UI_ModeSelect.BackToModeSelect();
                    }
                    else if (UI_MGMessage.self != null && UI_MGMessage.self.gameObject.activeSelf)
                    {
                        UI_MGMessage.self.Close();
                    }
                    else if (UI_Pay.self != null && UI_Pay.self.gameObject.activeSelf)
                    {
                        UI_Pay.self.HideUI();
                    }
                    else
                    {
                        // When the tip ends with this exact phrase, the daily request sender is
                        // passed as an extra callback alongside exit.
                        if (str.EndsWith("再战三百回合吧！"))
                        {
                            BY_AlertPanel.m_instance.Display(player.GetLeaveGameTip(),
                            TextLib.GetText("alert_001"), BY_AlertPanel.m_instance.exitGameFun, true, BY_LbHttpMsgReq.SendDailyGetReq, 0, null, true);
                        }
                        else
                        {
                            BY_AlertPanel.m_instance.Display(player.GetLeaveGameTip(),
                            TextLib.GetText("alert_001"), BY_AlertPanel.m_instance.exitGameFun, true, null, 0, null, true);
                        }
                    }
                }
            }
        }
        else
        {
            // From the main screen, a player who is not playing is offered entry through
            // EnterFish. A playing one sees the game player node's tip, and nothing is shown if
            // GDUtil.myPlay is not that type.
            if (!isHitFish)
            {
                BY_AlertPanel.m_instance.Display(str, TextLib.GetText("alert_001"), EnterFish, true, null, 0, null, 0);
            }
            else
            {
                BY_GamePlayerNode player = GDUtil.myPlay as BY_GamePlayerNode;
                if (player != null)
                {
                    BY_AlertPanel.m_instance.DisplayExitGame(player.GetLeaveGameTip(), null, false);
                }
            }
        }
    }

    public static void EnterFish()
    {
        // Relies on the scene-choice panel's self instance being set.
        BY_LbChooseScenePanel.self.GotoRoom_GoPlay(true);
    }

    public static void Clear()
    {
        isHitFish = false;
    }
}
