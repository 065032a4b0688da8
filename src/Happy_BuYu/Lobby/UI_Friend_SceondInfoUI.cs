/*
 * Runs the find-friends panel: a search box that looks a player up by numeric id, and a
 * recommended list with an add button per row and a refresh button. Requests go out through
 * BY_LbHttpMsgReq as message type 112 (recommendations) or 115 (search), and replies come back to
 * the static HandleInfoRes, which parses the byte buffer with XConvert. Recommendation replies
 * fill the static recommenlist and go to AQ_Friend when that panel is live, otherwise to
 * initRecomList here, which clones spr_Apply once per entry. Search hits and row add buttons both
 * open UI "173" with the player's id and nickname.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Sdk;
using PokerUtil;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
	public class UI_Friend_SceondInfoUI : BY_BasePanel
	{
		private const string TAG = "UI_Friend_SceondInfoUI ";

		//UI预设的名字
		private const string pfbName = "UI_Friend_SceondInfoUI";
		public static UI_Friend_SceondInfoUI self;

		//位置参数
		private float x_Start = 310f;
		private float y_Start = -35f;
		private float y_Space = 107.5f;

		public UIButton btn_close;
		public UIButton btn_search;
		public UIScrollView listView;
		public UITable table;
		public UISprite spr_Apply;
		public UIInput searchname;
		public UIPanel panel_yanzheng;
		public UIInput yanzheng;
		public UIButton btn_YZclose;
		public UIButton btn_add;
		public UIButton btn_change;
		/// <summary>
		/// True when the add came from a recommended row, where friend_Add holds that row's entry;
		/// the verification add button sets it back to false.
		/// </summary>
		public static bool isRecomAdd = false;
		public static FriendObj2 friend_Add;//point to the recommenlist

		/// <summary>
		/// Static so HandleInfoRes can fill it without a panel instance; ShowUI clears it and a
		/// successful 112 reply replaces its contents.
		/// </summary>
		public static List<FriendObj2> recommenlist = new List<FriendObj2>();//possible friend list
		private static List<GameObject> addBtnList = new List<GameObject>();
		public UIButton btn_mask;
		private Texture default_Texture;//头像预设图
		/// <summary>
		/// While true, OnClick ignores every click; ShowUI and each HandleInfoRes call set it back
		/// to false.
		/// </summary>
		public static bool isSending = false;

		public override void Awake()
		{
			self = this;
			base.Awake();

			//title
			transform.FindChild("Background/Label").GetComponent<UILabel>().text = TextLib.GetText("alert_397");
			searchname.transform.FindChild("lab_name").GetComponent<UILabel>().text = TextLib.GetText("alert_396");
			btn_search.transform.FindChild("lab_font").GetComponent<UILabel>().text = TextLib.GetText("button_text_009");
			GameTools.SetPicUISprite(btn_change.transform.FindChild("spr_font").GetComponent<UISprite>(), "by_hy_fjdr_btn");
			spr_Apply.transform.FindChild("btn_Add/lab_Add_libpub").GetComponent<UILabel>().text = TextLib.GetText("alert_550");
		}

		// Use this for initialization
		public override void Start()
		{
			base.Start();
		}

		/// 单击事件
		protected override void OnClick(GameObject go)
		{
			CPrint.printString("UI_Friend_SceondInfoUI OnClick() go=" + go.name + ",isSending="+ isSending);

			if (isSending)
			{
				return;
			}

			if (go == btn_close.gameObject)//关闭按钮
			{
				PlayUIOpenVClose(UIOpenClose.eClose, "Close");
			}
			else if (go == btn_search.gameObject)//搜索
			{
				//如果用户名字为空，就提示输入用户名
				if (searchname.value == null || searchname.value == string.Empty)
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_458"), null, null, false, null);
					return;
				}
				else if (GlobalVO.BY_GlobalData.m_iUserId.ToString() == searchname.value)
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_464"), null, null, false, null);
					return;
				}
				else//发送添加好友申请
				{
					// Text that is not a whole number or does not fit in an int is not sent;
					// the player is asked to enter it again.
					int _searchId;
					if (!int.TryParse(searchname.value, out _searchId))
					{
						BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_458"), null, null, false, null);
						return;
					}
					// The reply arrives in HandleInfoRes under type 115.
					SendMsg_Search(_searchId, int.Parse(GlobalVO.BY_GlobalData.g_pid));//好友在xml中的编号，平台id
				}
			}
			else if (go == btn_YZclose.gameObject)//验证界面关闭
			{
				panel_yanzheng.gameObject.SetActive(false);
			}
			else if (go == btn_add.gameObject)//验证添加
			{
				isRecomAdd = false;
				CPrint.printString("验证信息：" + yanzheng.value);
				// The target id is re-read from the search box, so this path expects that box to
				// still hold the searched id.
				UI_Friend.SendMsg_ApplyAddFriend(int.Parse(searchname.value), yanzheng.value, 0, int.Parse(GlobalVO.BY_GlobalData.g_pid));//发送添加好友请求

				panel_yanzheng.gameObject.SetActive(false);
				yanzheng.value = string.Empty;
			}
			else if (go.name == "btn_Add")//可能的朋友中添加
			{
				Link _link = go.transform.parent.GetComponent<Link>();
				if (_link == null)
				{
					return;
				}
				else
				{
					object obj = _link.LinkObject;
					if (obj == null)
					{
						return;
					}
					else
					{
						isRecomAdd = true;
						friend_Add = (FriendObj2)obj;
						string[] m_objects = { friend_Add.userID.ToString(), friend_Add.nickName };
						GlobalVO.UIManager.OpenUI("173", m_objects);//打开添加好友验证界面
					}
				}
			}
			else if (go == btn_change.gameObject)//换一批
			{
				// The mask covers the refresh button until HideBtn runs 10 seconds later, and
				// clicks on it only show a wait alert. Invoke finds HideBtn by name, so renaming
				// that method stops the mask from hiding.
				SendMsg_Recommen(int.Parse(GlobalVO.BY_GlobalData.g_pid));
				btn_mask.gameObject.SetActive(true);
				Invoke("HideBtn", 10f);
			}
			else if (go == btn_mask.gameObject)//换一批期间镇定一下
			{
				BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_356"), null, null, false, null);
			}
		}

		private void HideBtn()
		{
			btn_mask.gameObject.SetActive(false);
		}

		/// <summary>
		/// Rebuilds the recommended rows from recommenlist: old children of table are destroyed,
		/// then each entry gets an active clone of spr_Apply with its name, level, sex icon, VIP
		/// level and avatar filled in.
		/// </summary>
		public void initRecomList()
		{
			Sdk.Tools.DestroyChild(table.transform);
			
			for (int i = 0; i < recommenlist.Count; i++)
			{
				GameObject _nFriend = GameObject.Instantiate(spr_Apply.gameObject);
				_nFriend.SetActive(true);
				Transform _trf = _nFriend.transform;
				_trf.parent = table.transform;
				_trf.localPosition = new Vector3(x_Start, y_Start - i * y_Space, 0);
				_trf.localScale = Vector3.one;

				FriendObj2 _friend = recommenlist[i];
				GameObject _btnAdd = _trf.FindChild("btn_Add").gameObject;
				AddClick(_btnAdd);//添加点击事件
				UITexture _uiTex = _trf.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
				UILabel _uiNameLab = _nFriend.transform.FindChild("name_lab").GetComponent<UILabel>();
				UILabel _uiLvLab = _trf.FindChild("Lv_spr/lv_lab").GetComponent<UILabel>();
				UISprite _uiSex = _trf.FindChild("spr_sex").GetComponent<UISprite>();
				UILabel _uiVip = _trf.FindChild("head_sprBg/lab_vip").GetComponent<UILabel>();

				_uiNameLab.text = _friend.nickName;
				GameTools.SetLabText_LimitW(_uiNameLab, 230, 190);

				// The template's avatar, captured in ShowUI, shows until the download fills in the
				// friend's head.
				_uiTex.mainTexture = default_Texture;
				FriendManage.DownloadFriendHead(_friend.headiconurl, null, _uiTex);

				_uiLvLab.text = "LV." + _friend.lv;
				// Only sex value 1 gets the female icon; any other value gets the male icon.
				if (_friend.sex == 1)//女性
				{
					GameTools.SetPicUISprite(_uiSex, "by_lobby_rank_female");
				}
				else
				{
					GameTools.SetPicUISprite(_uiSex, "by_lobby_rank_male");
				}
				_uiVip.text = _friend.lv_vip.ToString();

				addBtnList.Add(_btnAdd);

				// The row keeps its FriendObj2 in a Link, reusing one the clone already carries,
				// and OnClick reads it back from the add button's parent.
				Link _link = _nFriend.GetComponent<Link>();
				if (_link == null)
				{
					_nFriend.AddComponent<Link>().LinkObject = _friend;
				}
				else
				{
					_link.LinkObject = _friend;
				}
			}
			// Springs the scroll view back to its origin before the scroll settings are applied to
			// the new rows.
			SpringPanel.Begin(listView.gameObject, new Vector3(0, 0, 0), 100);
			GameTools.SetUIScrollViewScroll(listView, table.transform, 2);

		}

		private void Close()
		{
			HideUI();
		}

		public override void HideUI()
		{
			base.HideUI();
			// Clearing both inputs and the rows makes a reopened panel start empty.
			searchname.value = string.Empty;
			yanzheng.value = string.Empty;
			Sdk.Tools.DestroyChild(table.transform);
		}

		public override void DestroyUI()
		{
			base.DestroyUI();
			self = null;
		}

		public override void ShowUI(System.Object objEx)
		{
			base.ShowUI(objEx);
			isSending = false;
			btn_mask.gameObject.SetActive(false);
			recommenlist.Clear();
			// The default avatar is taken from the template before the request goes out, because
			// initRecomList puts it on every row.
			default_Texture = spr_Apply.transform.FindChild("head_sprBg/head_tex").GetComponent<UITexture>().mainTexture;
			SendMsg_Recommen(int.Parse(GlobalVO.BY_GlobalData.g_pid));
			PlayUIOpenVClose(UIOpenClose.eOpen);
		}

		/// <summary>
		/// Sequential layout keeps fields in declared order, header first, then pid.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class sendMsg
		{
			public PokerCommon.Model.Msg.LBMsgHeadDef msgHead = new PokerCommon.Model.Msg.LBMsgHeadDef();//消息头
			public int pid;//平台id
		};

		/// <summary>
		/// 发送可能的朋友列表信息
		/// </summary>
		/// <param name="pid">平台id</param>
		public static void SendMsg_Recommen(int pid)
		{
			CPrint.printString("SendMsg_Recommen ");
			sendMsg _msg = new sendMsg();
			_msg.pid = pid;
			// Type 112 must match the branch in HandleInfoRes that parses the reply.
			BY_LbHttpMsgReq.HttpSendMsg(112, _msg);
		}

		//搜索好友发送的消息内容
		[StructLayout(LayoutKind.Sequential)]
		private class sendMsg_Search
		{
			public PokerCommon.Model.Msg.LBMsgHeadDef msgHead = new PokerCommon.Model.Msg.LBMsgHeadDef();//消息头
			public int userid;//玩家在xml中的编号
			public int pid;//平台id
		};

		/// <summary>
		/// 好友搜索
		/// </summary>
		/// <param name="userID">玩家在xml中的编号</param>
		/// <param name="pid">平台id</param>
		public static void SendMsg_Search(int userID, int pid)
		{
			CPrint.printString("SendMsg_Search ");
			sendMsg_Search _msg = new sendMsg_Search();
			_msg.userid = userID;
			_msg.pid = pid;
			BY_LbHttpMsgReq.HttpSendMsg(115, _msg);
		}

		//可能的朋友列表数据结构
		public class FriendObj2
		{
			public int userID;
			[MyAttribute(32)]
			public string nickName;
			public int sex;
			[MyAttribute(256)]
			public string headiconurl;
			public int lv_vip;//玩家vip等级
			public int lv;//玩家等级
			[MyAttribute(20)]
			public string lastTime;//上次登录时间
		};
		//返回可能朋友列表消息结构
		[StructLayout(LayoutKind.Sequential)]
		public class Msg_result
		{
			public int iResult;
			public int mCount;//该玩家可能的朋友数目
		};
		//返回搜索好友结果消息结构
		[StructLayout(LayoutKind.Sequential)]
		public class Msg_result_search
		{
			public int iResult;
			public int userID;
			[MyAttribute(32)]
			public string nickName;
			public int sex;
			[MyAttribute(256)]
			public string headiconurl;
			public int lv_vip;
			public int lv;
		};

		/// <summary>
		/// 处理消息入口
		/// </summary>
		/// <param name="byMsgType">消息类型</param>
		/// <param name="pMsg">消息</param>
		public static void HandleInfoRes(int byMsgType, byte[] pMsg)
		{
			// Reset first so clicks are accepted again even when the buffer is empty and nothing
			// else happens.
			isSending = false;
			if (pMsg == null || pMsg.Length <= 0) return;
			if (byMsgType == 112)//可能朋友列表
			{
				int _offset = 0;
				Msg_result _msg = XConvert.ToObject<Msg_result>(pMsg, ref _offset);
				CPrint.printString("iResult=" + _msg.iResult);
				CPrint.printString("mCount=" + _msg.mCount);//可能朋友数量
				if (_msg.iResult == 0)
				{
					// Entry i is read from headSize + i * _baseSize, and the offset is reset after
					// each read rather than left where ToObject stopped. For example, with an
					// 8-byte header and 300-byte entries, the third entry starts at 8 + 2 * 300 =
					// 608.
					int headSize = XConvert.GetObjectSize<Msg_result>();
					int _baseSize = XConvert.GetObjectSize<FriendObj2>();
					_offset = headSize;
					recommenlist.Clear();
					for (int i = 0; i < _msg.mCount; i++)//遍历可能朋友列表
					{
						FriendObj2 _friend = XConvert.ToObject<FriendObj2>(pMsg, ref _offset);
						CPrint.printString("userId=" + _friend.userID);
						CPrint.printString("nickName = " + _friend.nickName);
						CPrint.printString("headiconurl=" + _friend.headiconurl);
						CPrint.printString("lv_vip = " + _friend.lv_vip);
						// Entries for existing friends and for the player are dropped, so
						// recommenlist can end up shorter than mCount.
						if (!isHaveWeixinFriend(new BYGameFriend { userID = _friend.userID })//推荐的朋友不是是本来的好友
							&& _friend.userID != GlobalVO.BY_GlobalData.m_iUserId)//并且不能是自己
						{
							recommenlist.Add(_friend);
						}
						headSize += _baseSize;
						_offset = headSize;
					}

					//在好友界面打开界面
					if (AQ_Friend.self != null && AQ_Friend.self.gameObject)
					{
						AQ_Friend.self.CallBack_Send(byMsgType);
					}
					else
					{
						self.initRecomList();
					}
				}
			}
			else if (byMsgType == 115)//好友搜索结果
			{
				int _offset = 0;
				Msg_result_search _msg = XConvert.ToObject<Msg_result_search>(pMsg, ref _offset);
				CPrint.printString("iResult=" + _msg.iResult);
				// A non-zero result opens nothing and shows no alert here.
				if (_msg.iResult == 0)//找到
				{
					CPrint.printString("nickName=" + _msg.nickName);
					CPrint.printString("msg.userID = " + _msg.userID);
					string[] m_objects = { _msg.userID.ToString(), _msg.nickName };
					GlobalVO.UIManager.OpenUI("173", m_objects);//打开添加好友验证界面
				}
			}
		}

		//是否已经是微信好友？
		private static bool isHaveWeixinFriend(BYGameFriend friend)
		{
			for (int i = 0; i < FriendManage.friendArr_BYGameFriend.Count; i++)
			{
				if (friend.userID == FriendManage.friendArr_BYGameFriend[i].userID)
				{
					return true;
				}
			}
			return false;
		}
	}
}
