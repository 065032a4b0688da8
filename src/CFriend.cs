/*
 * Holds one chat partner's messages and left-side button, and pushes messages into the chat
 * window. A message always goes into fTextList first, and is drawn only while the faction chat
 * panel's object exists and is active. A null friend selects faction mode (flag 1, faction list
 * refresh), otherwise friend mode (flag 0, friend chat refresh). The select and state images are
 * found lazily under btn, so btn must be set before either toggle runs.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.Lobby;

public class CFriend
{
	private const string TAG = "CFriend ";
	public static CFriend self;

	public BYGameFriend friend;//好友信息
	public List<FText> fTextList = new List<FText>();//帮派聊天/好友聊天信息
	public GameObject btn;//左侧按钮
	public GameObject spr_select;//选择状态图片
	public GameObject spr_state;//在线状态图片

	//增加数据
	public void AddChatToList(int id, string name, string chatContent, int vipLv, string url)
	{
		FText mFText = new FText(id, name, chatContent, vipLv, url);
		fTextList.Add(mFText);
	}

	/// <summary>
	/// 增加聊天数据，并直接显示
	/// </summary>
	/// <param name="id"></param>
	/// <param name="name"></param>
	/// <param name="chatContent"></param>
	/// <param name="vipLv"></param>
	/// <param name="url"></param>
	/// <param name="updown_type">0为插入到列表里面（用于聊天界面不在第一顺位推送的时候），1为插入到列表头部（用于聊天界面在最上面推送的时候）</param>
	public void AddChatToListPanel(int id, string name, string chatContent, int vipLv, string url, int updown_type = 0)
	{
		FText mFText = new FText(id, name, chatContent, vipLv, url);
		if (updown_type == 0)
		{
			fTextList.Add(mFText);
		}
		else
		{
			fTextList.Insert(0, mFText);
		}
		// Stored messages survive this early return and can be drawn later by AddAllChatToPanel.
		if (UI_FactionChat.self == null || UI_FactionChat.self.gameObject == null || !UI_FactionChat.self.gameObject.activeSelf)//没有打开这个界面
		{
			return;
		}
		mFText.Init(fTextList.Count - 1, friend == null ? 1 : 0);//刷新聊天界面
		if (friend == null)
		{
			UI_FactionChat.self.UpdateRightList();
		}
		else
		{
			UI_FriendChat.self.UpdateRightList();
		}
	}

	/// <summary>
	/// 直接显示，没有直接数据操作
	/// </summary>
	public void AddAllChatToPanel()
	{
		if (UI_FactionChat.self == null || UI_FactionChat.self.gameObject == null || !UI_FactionChat.self.gameObject.activeSelf)//没有打开这个界面
		{
			return;
		}
		for (int i = 0; i < fTextList.Count; i++)
		{
			fTextList[i].Init(i, friend == null ? 1 : 0);//刷新聊天界面
		}
		if (friend == null)
		{
			UI_FactionChat.self.UpdateRightList();
		}
		else
		{
			UI_FriendChat.self.UpdateRightList();
		}
	}

	public void SetSelect_showHide(bool isShow)
	{
		if (spr_select == null)
		{
			// Looked up only once, but Clear nulls the cache so the next call searches the current
			// btn again.
			spr_select = btn.transform.FindChild("spr_select").gameObject;
		}
		spr_select.SetActive(isShow);
	}

	public void SetState_showHide(bool isShow)
	{
		if (spr_state == null)
		{
			spr_state = btn.transform.FindChild("spr_state").gameObject;
		}
		spr_state.SetActive(isShow);
	}

	/// <summary>
	/// Calls Clear on each message but keeps them all in the list.
	/// </summary>
	public void ChangeFriendClear()//帮派聊天/好友聊天信息
	{
		for (int i = 0; i < fTextList.Count; i++)
		{
			fTextList[i].Clear();
		}
	}

	//清除数据
	public void Clear()
	{
		ChangeFriendClear();
		// Renames the button to "button" and drops the reference; the GameObject itself is not
		// destroyed here.
		if (btn != null)
		{
			btn.name = "button";
			btn = null;
		}
		spr_select = null;
		spr_state = null;
	}

}
