using System.Runtime.InteropServices;
using UnityEngine;
using PokerCommon.Model.Msg;
using PokerUtil;
using Sdk;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;

/// <summary>
/// Club message board (195). Its lines live in curCFriend (a CFriend without a friend) so they
/// survive closing the panel. While the panel is open the new lines are fetched every few
/// seconds (GD_Event_DefAll.ChatMessageCirculate); a sent line comes back with the next fetch.
/// Lines fetched while the panel is closed light the chat red point on the club screen.
/// </summary>
public class UI_FactionChat : BY_BasePanel
{
    private const string TAG = "UI_FactionChat ";

    /// <summary> Seconds between two fetches of new lines </summary>
    private const float LOOP_TIME = 5f;

    public static UI_FactionChat self = null;

    /// <summary> The player's user id; FText puts this sender's lines on the right </summary>
    public static int selfId;

    public static CFriend curCFriend = null;

    public static bool isShowRedPoint = false;

    /// <summary> Id of the newest line received; the fetch asks for the ones after it </summary>
    private static int lastChatID = 0;

    public UIButton close_btn;
    public UIButton send_btn;
    public UIInput chat_Input;
    public GameObject tm_Chat_L_clone;//左边玩家聊天信息母体(克隆用的)
    public GameObject tm_Chat_R_clone;//右边自己聊天信息母体(克隆用的)

    public UIScrollView chat_sw;
    public UIGrid chat_grid;
    public Transform tm_grid;

    public override void Awake()
    {
        self = this;
        base.Awake();
        tm_Chat_L_clone = transform.FindChild("tm_Chat_L_clone").gameObject;
        tm_Chat_R_clone = transform.FindChild("tm_Chat_R_clone").gameObject;
    }

    public override void ShowUI(object objEx)
    {
        base.ShowUI(objEx);
        // rowW is shared with the friend chat, so it is set again on every show.
        FText.rowW = 400;
        tm_grid = chat_grid.transform;
        chat_sw.GetComponent<UIPanel>().depth = gameObject.GetComponent<UIPanel>().depth + 1;
        chat_Input.value = string.Empty;
        selfId = BY_GlobalData.m_iUserId;
        isShowRedPoint = false;
        if (UI_Faction.self != null)
        {
            UI_Faction.self.SetFactionChatRedPoint();
        }
        if (curCFriend == null)
        {
            curCFriend = new CFriend();
        }
        curCFriend.AddAllChatToPanel();
        SendMsg_GetChatLoop();
        InvokeRepeating("SendMsg_GetChatLoop_Invoke", LOOP_TIME, LOOP_TIME);
        PlayUIOpenVClose(0);
    }

    public override void HideUI()
    {
        CancelInvoke("SendMsg_GetChatLoop_Invoke");
        if (curCFriend != null)
        {
            curCFriend.Clear();
        }
        base.HideUI();
    }

    public override void DestroyUI()
    {
        CancelInvoke("SendMsg_GetChatLoop_Invoke");
        if (curCFriend != null)
        {
            curCFriend.Clear();
        }
        base.DestroyUI();
        self = null;
    }

    protected override void OnClick(GameObject go)
    {
        if (go == close_btn.gameObject)
        {
            UIManager.HideUI(Num);
        }
        else if (go == send_btn.gameObject)
        {
            string content = chat_Input.value;
            if (string.IsNullOrEmpty(content))
            {
                return;
            }
            if (BY_GlobalData.MaskWork(content) != content)
            {
                BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_323"));
                return;
            }
            SendMsg_Chat(content);
            chat_Input.value = string.Empty;
        }
    }

    public GameObject GetClone(int type)
    {
        if (type == 0)
        {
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

    /// <summary>
    /// Scrolls so the newest lines show: four fit, and each further one adds 70.
    /// </summary>
    public void UpdateRightList()
    {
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
        SpringPanel.Begin(chat_sw.gameObject, v, 100);
    }

    /// <summary>
    /// Drops the board of the last club (logout).
    /// </summary>
    public static void Clear()
    {
        curCFriend = null;
        lastChatID = 0;
        isShowRedPoint = false;
    }

    #region 发消息
    public static void SendMsg_Chat(string content)
    {
        CPrint.printString(TAG + "SendMsg_Chat() content=" + content);
        MsgSend_Chat msg = new MsgSend_Chat();
        msg.clubID = UI_Faction.clubID;
        msg.content = content;
        BY_LbHttpMsgReq.HttpSendMsg((byte)GD_Event_DefAll.ChatMessage, msg);
    }

    public static void SendMsg_GetChatLoop()
    {
        MsgSend_GetChat msg = new MsgSend_GetChat();
        msg.clubID = UI_Faction.clubID;
        msg.lastChatID = lastChatID;
        BY_LbHttpMsgReq.HttpSendMsg((byte)GD_Event_DefAll.ChatMessageCirculate, msg);
    }

    private void SendMsg_GetChatLoop_Invoke()
    {
        SendMsg_GetChatLoop();
    }
    #endregion

    #region 收消息
    /// <summary>
    /// Reply to a sent line: the line is fetched back with the others.
    /// </summary>
    public static void HandleInfoRes(byte[] pMsg)
    {
        if (pMsg == null || pMsg.Length <= 0)
        {
            return;
        }
        int pos = 0;
        MsgResult result = XConvert.ToObject<MsgResult>(pMsg, ref pos);
        CPrint.printString(TAG + "HandleInfoRes() result=" + result.iResult);
        if (result.iResult != 0)
        {
            return;
        }
        SendMsg_GetChatLoop();
    }

    /// <summary>
    /// New lines, oldest first; lines already held (id not above lastChatID) are skipped.
    /// </summary>
    public static void HandleInfoRes_GetChatLoop(byte[] pMsg)
    {
        if (pMsg == null || pMsg.Length <= 0)
        {
            return;
        }
        int pos = 0;
        MsgResult_List result = XConvert.ToObject<MsgResult_List>(pMsg, ref pos);
        if (result.iResult != 0)
        {
            return;
        }
        selfId = BY_GlobalData.m_iUserId;
        if (curCFriend == null)
        {
            curCFriend = new CFriend();
        }
        int newCount = 0;
        for (int i = 0; i < result.iCount; i++)
        {
            ChatInfo info = XConvert.ToObject<ChatInfo>(pMsg, ref pos);
            if (info.chatID <= lastChatID)
            {
                continue;
            }
            lastChatID = info.chatID;
            curCFriend.AddChatToListPanel(info.userID, info.nickName, info.content, info.vip, info.headUrl);
            newCount++;
        }
        if (newCount > 0 && (self == null || !self.gameObject.activeSelf))
        {
            isShowRedPoint = true;
            if (UI_Faction.self != null)
            {
                UI_Faction.self.SetFactionChatRedPoint();
            }
        }
    }
    #endregion

    [StructLayout(LayoutKind.Sequential)]
    public class MsgSend_Chat
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int clubID;
        [MyAttribute(256)]
        public string content;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MsgSend_GetChat
    {
        public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        public int clubID;
        public int lastChatID;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MsgResult
    {
        public int iResult;
    }

    [StructLayout(LayoutKind.Sequential)]
    public class MsgResult_List
    {
        public int iResult;
        public int iCount;
    }

    /// <summary>
    /// One line of the fetch reply; iCount of them follow the header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class ChatInfo
    {
        public int chatID;
        public int userID;
        [MyAttribute(64)]
        public string nickName;
        public int vip;
        [MyAttribute(256)]
        public string headUrl;
        [MyAttribute(256)]
        public string content;
    }
}
