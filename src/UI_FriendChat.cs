/*
 * Drives the friend chat panel: a friend list on the left and a scroll view of chat bubbles built
 * by FText. ShowUI sets the shared row width, raises both scroll panels above this panel, fills
 * the friend list, selects the first friend and asks it to add its chats. Bubbles and friend
 * buttons are pooled under their grids, where free ones carry fixed names such as "chat_L" or
 * "button". GetClone and UpdateLeftList take them by that name and rename them. Clear renames the
 * bubbles back and hides them when the panel is hidden or destroyed.
 */
using System;
using System.Collections.Generic;
using Happy_BuYu;
using GlobalVO = Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Sdk;
using UnityEngine;

/// <summary>
/// 接收聊天消息后，注意往对应的聊天节点添加信息
/// </summary>
public class UI_FriendChat : BY_BasePanel
{

    const string TAG = "UI_FriendChat ";
    public static UI_FriendChat self = null;
    public List<CFriend> cfList = new List<CFriend>();//好友信息存储
    public UIButton close_btn;
    public UIButton send_btn;
    public UIInput chat_Input;
    public GameObject tm_Chat_L_clone;//左边玩家聊天信息母体(克隆用的)
    public GameObject tm_Chat_R_clone;//右边自己聊天信息母体(克隆用的)

    public UIScrollView chat_sw;
    public UIGrid chat_grid;
    public Transform tm_grid;

    public UIScrollView friend_sw;
    public UIGrid friend_grid;
    public UIButton btn_friend_clone;//母体(克隆用的)

    public CFriend curCFriend = null;//当前显示的聊天人
    int count = 0;

    public override void Awake()
    {
        // self is the instance FText.Init reaches through GetClone; DestroyUI sets it back to
        // null.
        self = this;
        base.Awake();
        tm_Chat_L_clone = transform.FindChild("tm_Chat_L_clone").gameObject;
        tm_Chat_R_clone = transform.FindChild("tm_Chat_R_clone").gameObject;
    }

    public override void HideUI()
    {
        base.HideUI();
        Clear();
        gameObject.SetActive(false);
    }

    public override void DestroyUI()
    {
        base.DestroyUI();
        Clear();
        self = null;
    }

    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
        FText.rowW = 400;
        tm_grid = chat_grid.transform;
        // Both scroll views get a panel depth one above this panel's.
        int depth = gameObject.GetComponent<UIPanel>().depth + 1;
        chat_sw.GetComponent<UIPanel>().depth = depth;
        friend_sw.GetComponent<UIPanel>().depth = depth;
        chat_Input.value = string.Empty;//输入框清除
        chat_Input.label.text = TextLib.GetText("alert_128");
        // Fills the list up to ten generated friends; Clear does not empty cfList, so friends
        // from an earlier show are kept rather than added again.
        for (int i = cfList.Count; i < 10; i++)
        {
            CFriend c = new CFriend();
            c.friend = new BYGameFriend();
            c.friend.nickName = "我" + i;
            c.friend.lv_vip = i;
            cfList.Add(c);
        }
        // cfList holds at least ten entries after the loop, so index 0 exists.
        curCFriend = cfList[0];
        UpdateLeftList();
        curCFriend.AddAllChatToPanel();
    }



    public GameObject GetClone(int type)
    {
        if (type == 0)
        {
            // A free bubble carries the pool name "chat_L". Renaming it chat_0_L keeps the next
            // lookup from returning it again, and FText.Init then names it by its index.
            Transform tm = tm_grid.FindChild("chat_L");
            if (tm == null)
            {
                tm = Tools.Instantiate(tm_Chat_L_clone, tm_grid, Vector3.zero, Vector3.one).transform;
            }
            tm.name = "chat_0_L";
            return tm.gameObject;
        }
        else
        {
            Transform tm = tm_grid.FindChild("chat_R");
            if (tm == null)
            {
                tm = Tools.Instantiate(tm_Chat_R_clone, tm_grid, Vector3.zero, Vector3.one).transform;
            }
            tm.name = "chat_0_R";
            return tm.gameObject;
        }
    }

    protected override void OnClick(GameObject go)
    {
        if (go == close_btn.gameObject)
        {
            GlobalVO.UIManager.HideUI("180");
        }
        else if (go == send_btn.gameObject)
        {
            // Empty input is ignored; otherwise the count grows, the chat view scrolls and the
            // input is cleared.
            if (chat_Input.value == string.Empty) return;
            count++;
            UpdateRightList();
            chat_Input.value = string.Empty;
        }
        else
        {
            for (int i = 0; i < cfList.Count; i++)
            {
                if (cfList[i].btn == go)
                {
                    // Clicking the selected friend does nothing. Switching deselects and clears
                    // the previous friend before the new one adds its chats.
                    if (curCFriend == cfList[i])//是否已经选中，返回
                    {
                        return;
                    }
                    if (curCFriend != null)
                    {
                        curCFriend.SetSelect_showHide(false);
                        curCFriend.ChangeFriendClear();
                    }
                    curCFriend = cfList[i];
                    curCFriend.SetSelect_showHide(true);
                    curCFriend.AddAllChatToPanel();
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 更新聊天界面的显示
    /// </summary>
    public void UpdateRightList()
    {
        // The scroll target is 25 for up to four messages, else 70 per extra message minus 25; for
        // example, six messages give 70 * 2 - 25 = 115.
        int h = 25;
        int listCount = curCFriend.fTextList.Count;
        if (listCount > 4)
        {
            h = 70 * (listCount - 4) - 25;
        }
        Vector3 v;
        v.x = 100;
        v.y = h;
        v.z = 0;
        // SpringPanel animates the chat scroll view toward x 100 and that y, with strength 100.
        SpringPanel.Begin(chat_sw.gameObject, v, 100);
    }

    /// <summary>
    /// 更新好友列表的显示
    /// </summary>
    void UpdateLeftList()
    {
        for (int i = 0; i < cfList.Count; i++)
        {
            // A friend without a button takes a free child named "button" or a new copy of the
            // template. Renaming it btn_<i> below keeps it out of later lookups.
            if (cfList[i].btn == null)
            {
                Transform t = friend_grid.transform.FindChild("button");
                if (t == null)
                {
                    t = Tools.Instantiate(btn_friend_clone.gameObject, friend_grid.transform, Vector3.zero, Vector3.one).transform;
                }
                cfList[i].btn = t.gameObject;
            }
            AddClick(cfList[i].btn);
            Vector3 v;
            v.x = 0;
            // Buttons stack downward, 80 apart, in list order.
            v.y = -80 * i;
            v.z = 0;
            Transform tm = cfList[i].btn.transform;
            tm.localPosition = v;
            cfList[i].btn.SetActive(true);
            cfList[i].btn.name = "btn_" + i;

            UILabel lab = tm.FindChild("lab_name").GetComponent<UILabel>();
            UISprite spr = tm.FindChild("spr_state").GetComponent<UISprite>();
            lab.text = cfList[i].friend.nickName;
            cfList[i].SetSelect_showHide(cfList[i] == curCFriend);
        }
    }


    /// <summary>
    /// 清除聊天节点
    /// </summary>
    void Clear()
    {

        for (int i = 0; i < tm_grid.childCount; i++)
        {
            Transform t = tm_grid.GetChild(i);
            // Bubbles get their side's pool name back so GetClone can reuse them. Children ending
            // in neither L nor R keep their name but are still hidden.
            if (t.name.EndsWith("L"))
            {
                t.name = "chat_L";
            }
            else if (t.name.EndsWith("R"))
            {
                t.name = "chat_R";
            }
            t.gameObject.SetActive(false);
            // Every child under the bubble's content background is hidden as well; afterwards each
            // friend clears its own state.
            Transform p = t.FindChild("spr_contentBg");
            for (int j = 0; j < p.childCount; j++)
            {
                p.GetChild(j).gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < cfList.Count; i++)
        {
            cfList[i].Clear();
        }
    }

}
