/*
 * Opens a few special in-game panels one at a time, identified by the string number passed to
 * OpenUI. When a panel is already open, a request is parked in nextOpen_dy instead of opening a
 * second panel. CloseUI clears the current panel and then replays one parked request through
 * OpenUI. curOpenUI_num and nextOpen_dy are static state shared by all callers, and Clear resets
 * them.
 */
using Happy_BuYu.Game;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using System.Collections.Generic;
using UnityEngine;

public class FishSceneOpenSpecialUI
{
    /// <summary>
    /// Number of the panel currently shown; empty means a new request may open immediately.
    /// </summary>
    public static string curOpenUI_num = string.Empty;

    /// <summary>
    /// Parked requests keyed by panel number, so each number is held at most once.
    /// </summary>
    public static Dictionary<string, object> nextOpen_dy = new Dictionary<string, object>();

    public static void OpenUI(string num, object exObj)
    {
        if (num == "147")
        {
            // Busy with another panel, so the request waits and is replayed by CloseUI.
            if (!string.IsNullOrEmpty(curOpenUI_num))
            {
                AddList(num, exObj);
                return;
            }
            curOpenUI_num = num;
            UIManager.OpenUI(num);
        }
        else if (num == "5003")
        {
            if (!string.IsNullOrEmpty(curOpenUI_num))
            {
                AddList(num, exObj);
                return;
            }
            curOpenUI_num = num;
            // "5003" expects its extra data as an object array; any other object type makes this
            // cast throw.
            object[] exParams = (object[])exObj;
            UIManager.OpenUI(num, exParams);
        }
        else if (num == "184")
        {
            int fishType = (int)exObj;
            if (!BY_GameGlobalParam.IsRedPacketFish(fishType))
            {
                return;
            }
            // The per-user preference value "1" marks the first-kill panel as already handled for
            // this user.
            string @string = PlayerPrefs.GetString("FirstKillRedPacketFish_UI" + BY_GlobalData.m_iUserId, string.Empty);
            if (string.IsNullOrEmpty(@string) || !@string.Equals("1"))
            {
                // Club members get a text alert instead of the panel, and the marker is saved so
                // the alert is not shown again.
                if (BY_GlobalData.isAddClub)
                {
                    PlayerPrefs.SetString("FirstKillRedPacketFish_UI" + BY_GlobalData.m_iUserId, "1");
                    PlayerPrefs.Save();
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_331"));
                    return;
                }
                if (!string.IsNullOrEmpty(curOpenUI_num))
                {
                    AddList(num, exObj);
                    return;
                }
                curOpenUI_num = "184";
                UIManager.OpenUI("184");
            }
        }
    }

    private static void AddList(string num, object exObj)
    {
        // A second request for a number that is already parked is dropped, keeping the first
        // request's data.
        if (!nextOpen_dy.ContainsKey(num))
        {
            if (exObj == null)
            {
                // A dictionary value of null would be indistinguishable here, so string.Empty
                // stands for "no data" and CloseUI maps it back to null.
                nextOpen_dy.Add(num, string.Empty);
            }
            else
            {
                nextOpen_dy.Add(num, exObj);
            }
        }
    }

    public static void CloseUI(string num)
    {
        // Closing a panel other than the current one leaves the current state alone but still
        // replays a parked request below.
        if (num == curOpenUI_num)
        {
            curOpenUI_num = string.Empty;
            nextOpen_dy.Remove(num);
        }
        if (nextOpen_dy.Count <= 0)
        {
            return;
        }
        // Only the first parked entry is replayed; it stays in the dictionary until its own
        // CloseUI removes it.
        foreach (KeyValuePair<string, object> item in nextOpen_dy)
        {
            if (item.Value == (object)string.Empty)
            {
                OpenUI(item.Key, null);
            }
            else
            {
                OpenUI(item.Key, item.Value);
            }
            break;
        }
    }

    public static void Clear()
    {
        curOpenUI_num = string.Empty;
        nextOpen_dy = new Dictionary<string, object>();
        UI_FirstKillRedPacketFish.isFromFirstKillRedPacketFish = false;
    }

    public static void OpenAll_test()
    {
        // Whichever request opens first takes the slot, and the later requests are parked behind
        // it.
        OpenUI("147", null);
        OpenUI("184", 81);
        object exObj = new object[2]
        {
            new ushort[3]
            {
                1,
                1,
                1
            },
            new ushort[3]
            {
                1,
                1,
                1
            }
        };
        OpenUI("5003", exObj);
    }
}
