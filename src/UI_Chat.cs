/*
 * Runs the chat panel: it shows and hides the log, sends lines typed in the input box and appends
 * incoming lines to a scrolling grid. Opening through ShowPanel(true) sends
 * SendWorldChatOnOffMsg(1), and closing clears the log and sends 0. A send passes its checks in
 * order: guest, ban time, a 10-second gap since the last send, then empty text or a pending send.
 * Only then does the masked text go out. AddChat reuses the oldest label once 30 are kept, and
 * Refresh scrolls toward the newest line. Update maps Escape to closing and Enter to the send
 * button.
 */
using UnityEngine;
using Sdk;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Game;
using Happy_BuYu.UITool;
using System.Collections.Generic;
using System;

/// <summary>
/// 聊天界面的UI控制
/// </summary>  
public class UI_Chat : BY_BasePanel
{
    private const string TAG = "UI_Chat ";
	public static UI_Chat self;//聊天UI自己
    bool g_bIsInput = false;//是否在聊天输入中
    public UIButton send_btn ;//发送按钮
    public UIButton exit_btn;//退出按钮
    public UIInput chat_Input;//聊天输入框
    public UILabel user_name_lab;//私聊用户
    public UIGrid log_grid;//聊天记录网格
    public UIPanel chat_log_Panel;//聊天日志面板
    
    public UILabel lab_send_libpub;
    public UILabel lab_title;
    


    /// <summary>
    /// Lines added since the last clear; it keeps growing past the 30-label limit, names each label
    /// and drives the scroll offset.
    /// </summary>
    int  m_iLogNum = 0;//聊天条数记录
    /// <summary>
    /// Set on send and cleared by the 10-second Invoke or by AddChat when the player's own line
    /// returns, whichever comes first.
    /// </summary>
    bool m_bAlreadyChat = false;//是否已经说话了，必须等10秒后才能继续说话。
	/// <summary>
	/// Labels in the grid, oldest first, so the head is the one reused at the limit.
	/// </summary>
	Queue<GameObject> m_queChatContent = new Queue<GameObject> ();//聊天记录队列
	readonly int m_iLogItemMaxCount = 30;
    /// <summary>
    /// Time of the last send in milliseconds, from UtcNow ticks divided by 10000, since a tick is
    /// 100 ns.
    /// </summary>
    long m_iLastSendTime = 0;
    
	public override void Awake()
	{
		self = this;
		base.Awake();
	}

    public override void HideUI()
    {
        base.HideUI();
        gameObject.SetActive(false);
    }
    
    public override void DestroyUI()
    {
		base.DestroyUI();
		self = null;
    }

	public override void ShowUI(object objEx)
	{
		base.ShowUI(objEx);
        g_bIsInput = false;
        user_name_lab.gameObject.SetActive(false);
        if (objEx != null)
        {
            ShowPanel((bool)objEx);
        }
        LabReadMoreFormLib();
    }

    /// <summary>  
    /// 打开界面并清空聊天记录
    /// </summary>  
    public static void LoadUI()
    {
        if (self == null)
        {
			UIManager.OpenUI("5007", false, 0, 0);
        }

        // Destroys every queued label and resets the count so the log starts empty.
        while (self.m_queChatContent.Count > 0)
        {
			GameObject.Destroy(self.m_queChatContent.Dequeue());
        }
        self.m_iLogNum = 0;
    }   

    private void ShowPanel(bool bIsShow)
    {
        if (bIsShow)
        {
            chat_log_Panel.gameObject.SetActive(true);
            g_bIsInput = true;
            // Opening clears the pending-send flag so the player can type and send at once.
            m_bAlreadyChat = false;
            gameObject.SetActive(true);
            PlayUIOpenVClose(0, null);
            Refresh();
            chat_Input.value = string.Empty;
            chat_Input.label.text = TextLib.GetText("alert_128"); ;
        	(PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode).SendWorldChatOnOffMsg (1 );

        }
        else
        {
            // The log is cleared before hiding, so it starts empty the next time the panel opens.
            ClearChat();
            chat_log_Panel.gameObject.SetActive(false);
            g_bIsInput = false;
        	(PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode).SendWorldChatOnOffMsg (0 );
            PlayUIOpenVClose(1, "HideUI");
        }
    }
    
    /// <summary>
    /// UI响应
    /// </summary>
    /// <param name="go"></param>
    protected override void OnClick(GameObject go)
    {
        if (go == send_btn.gameObject)
        {
			if (BY_GlobalData.IsGuest ()) 
			{
				BY_UIMediator.Instance.m_tipsPanel.DisplayMainTips (TextLib.GetText ("alert_675"));
				return;
			}

            if (IsBanMsgTime())
            {
                return;
            }

            // The difference is in milliseconds; for example, a send at 50000 with now at 58000
            // gives 8000, which is under 10000, so the tip alert_651 shows.
            if ((System.DateTime.UtcNow.Ticks / 10000) - m_iLastSendTime < 10000)
            {
                BY_UIMediator.Instance.m_tipsPanel.DisplayMainTips(TextLib.GetText("alert_651"));
                return;
            }

            if (chat_Input.value == string.Empty || m_bAlreadyChat)
            {
                BY_UIMediator.Instance.m_tipsPanel.DisplayMainTips(TextLib.GetText("alert_650"));
                return;
            }

            m_bAlreadyChat = true;
            // Fallback that clears m_bAlreadyChat after 10 seconds if the player's own line never
            // comes back through AddChat.
            Invoke("CancelAlreadyChat", 10);

            string str = chat_Input.value;
            str = BY_GlobalData.MaskWork(str);

            (PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode).SendChatReq(str);
            
            chat_Input.value = string.Empty;
            chat_Input.label.text = TextLib.GetText("alert_128"); 
            // The stamp is set only after a real send, so a rejected attempt does not restart the
            // wait.
            m_iLastSendTime = System.DateTime.UtcNow.Ticks / 10000;
        }
        else if (go == exit_btn.gameObject)
        {
            ShowPanel(false);
        }
    }

    /// <summary>  
    ///  防止10秒后返回值错误。
    /// </summary>  
    private void CancelAlreadyChat()
    {
        m_bAlreadyChat = false;
    }

    /// <summary>  
    /// 是否正在输入聊天内容
    /// </summary>  
    public bool GetIsInPut()
    {
        return g_bIsInput;
    }

    #region 处理聊天

    /// <summary>  
    /// 清空聊天
    /// </summary>  
    private void ClearChat()
    {  
        while (m_queChatContent.Count > 0)
        {
            GameObject obj = m_queChatContent.Dequeue();
            // Destroy is deferred to the end of the frame, so detaching first removes the label
            // from the grid's children at once.
            obj.transform.parent = null;
            GameObject.DestroyObject(obj);
        }

        m_iLogNum = 0;
        // Springs the log panel back to its starting offset.
        SpringPanel.Begin(chat_log_Panel.gameObject,Vector3.zero, 100);
    }

    /// <summary>  
    /// 添加聊天记录
    /// </summary> 
	public void AddChat(int iUserID, string szNickName, string szChatContent)
    {
		GameObject chatNickName = null;
		// At 30 labels the oldest is dequeued and rewritten instead of creating another, so the
		// grid holds at most 30.
		if (m_iLogNum >= m_iLogItemMaxCount)
    	{
			chatNickName = m_queChatContent.Dequeue();	
    	}
    	else
    	{
			chatNickName = Instantiate(user_name_lab.gameObject);
		}
		// NGUI color markup shows the nickname in ffff5a, and [-] restores the default color for
		// the message.
		chatNickName.GetComponent<UILabel>().text = "[ffff5a]" + szNickName + " : [-]" + szChatContent;
        
        //自己发出的消息
		if (iUserID == (PokerCommon.Util.GDUtil.myPlay as BY_GamePlayerNode).m_iUserID)
        {
            m_bAlreadyChat = false;
            CancelInvoke("CancelAlreadyChat");
        }
        else
        {
			//同桌玩家的消息
        } 
        
		chatNickName.name = m_iLogNum.ToString();
		chatNickName.transform.parent = log_grid.transform;
		// Assigning transform.parent keeps the world transform, so the local scale is reset to 1
		// afterwards.
		chatNickName.transform.localScale = new Vector3(1,1,1);
		chatNickName.SetActive(true);
		
		m_queChatContent.Enqueue(chatNickName);
        m_iLogNum++;
        // While hidden, the log is not scrolled; ShowPanel(true) calls Refresh on opening.
        if (gameObject.activeSelf)
            Refresh();
    }
	
    

    /// <summary>  
    /// 刷新聊天窗口，产生空格
    /// </summary> 
    private void Refresh()
    {
        
        log_grid.Reposition();

        int fPosY = 0;

		// Up to 7 lines need no scroll, and each line after that adds 31; for example, 10 lines
		// give (10-7)*31 = 93. Above 30 lines the offset is fixed at 711.
		if (m_iLogNum > m_iLogItemMaxCount )
        {
			fPosY = 711;
        }
		else if (m_iLogNum > 7)
		{
			fPosY = (m_iLogNum - 7) * 31;
		}

        if(fPosY >0)
        {
            SpringPanel.Begin(chat_log_Panel.gameObject, new Vector3(0, fPosY, 0), 100);
        }
    }
    #endregion

    void Update()
    {
        //Esc按键关闭聊天界面
        if (Input.GetKeyDown(KeyCode.Escape) )
        {
            ShowPanel(false);
        }

        //回车键发送聊天消息
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            // Enter goes through the same send path, so every send check applies.
            OnClick(send_btn.gameObject);
        }
    }

    
    private void LabReadMoreFormLib()
    {
        if(!isReadFromLib)
        {
            return;
        }
        lab_title.text = TextLib.GetText("alert_486");
        chat_Input.label.text = TextLib.GetText("alert_128"); 
        lab_send_libpub.text = TextLib.GetText("alert_417");
    }

    /// <summary>  
    /// 玩家是否被禁言中
    /// </summary>  
    public static bool IsBanMsgTime()
    {
        PokerCommon.Model.GlobalData.FactoryPlayerNode tempNode = PokerCommon.Util.GDUtil.myPlay;
        // A ban end later than server time shows alert_574 with that end time and returns true,
        // which stops OnClick before sending.
        if (tempNode.banMsgTime > BY_GlobalData.GetServerTime())
        {
            string time = Sdk.Tools.UnityTimeToFormat(tempNode.banMsgTime, "yyyy-MM-dd hh:mm:ss");
            BY_AlertPanel.m_instance.Display(
                TextLib.GetText("alert_574", new object[] { time})
                , TextLib.GetText("alert_001"));
            return true;
        }
        return false;
    }
}
