/*
 * Shows a lobby ranking panel with two tabs: a world ranking fetched from the server, and a friend
 * ranking loaded from a local JSON cache or from the server. Each tab is drawn as matching rows in
 * two tables, built from template items. ShowUI looks up the child widgets and then either
 * requests data or redraws from the static lists, which outlive the panel instance. Replies come
 * back through the static HandleInfoRes, which decodes the binary payload into those lists and
 * redraws through self when a panel exists. Shared static flags throttle requests and replies, and
 * a clicked give or invite button is remembered in go_Btn and friendHandle so a later reply or
 * confirmation can update it.
 */
using PokerUtil;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Utilities;
using PokerCommon.Model.Msg;
using Sdk;
using PokerCommon.Util;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using Happy_BuYu;

namespace Happy_BuYu.Lobby
{
	public class UI_RankingPanel : BY_BasePanel
	{
		/// <summary>
		/// Values stored in sub_rank_type; 1 selects the world list and 2 the friend list.
		/// </summary>
		private enum subRankType
		{
			type_Server = 1,
			type_Friend
		}

		/// <summary>
		/// One world ranking record. HandleInfoRes reads each one with XConvert.ToObject and steps
		/// by XConvert.GetObjectSize&lt;Ranking&gt;, so these fields fix a record's size.
		/// nameAndSex later gets ",sex" and ",vip" appended from the reply tail.
		/// </summary>
		public class Ranking
		{
			public int rankNum;
			public int money;
			public int lv;
			[MyAttribute(50)]
			public string nameAndSex;
			[MyAttribute(150)]
			public string headUrl;
		}

		/// <summary>
		/// Request body for the world ranking, sent as message 69 by SendMsg.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class sendRank
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef();
			public int page;
		}

		/// <summary>
		/// Header at offset 0 of replies 69 and 71; only an iResult of 0 leads to reading mCount
		/// records right after it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class Msg_result
		{
			public int iResult;  //返回结果
			public int mCount;   //数目
		}

		/// <summary>
		/// Request body for the friend ranking, sent as message 71 by SendFriendMsg with the stored
		/// open id, key and pid.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public class sendFriendRank
		{
			public LBMsgHeadDef msgHead = new LBMsgHeadDef();
			[MyAttribute(52)]
			public string szQQOpenId;
			[MyAttribute(256)]
			public string szQQOpenKey;
			public int iPid;
			public int page;
		}

		/// <summary>
		/// One friend ranking record, decoded from reply 71 the same way as Ranking and also
		/// rebuilt from the JSON cache in LoadFriendRank, whose keys mirror these field names.
		/// </summary>
		public class FriendRanking
		{
			public int userId;				//玩家Id
			public int rankNum;				//名次
			public int money;				//钱数
			public int lv;					//等级
			public int sex;					//性别(0:男 1:女)
			public int vipLev;				//VIP等级
			[MyAttribute(52)]
			public string openId;
			[MyAttribute(50)]
			public string nickName;
			[MyAttribute(150)]
			public string headUrl;
		}

		/// <summary>
		/// Body of reply 119, the invite result.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private class Msg_result_SendInviteInfo
		{
			public int iResult;//返回结果
		}

		private const String TAG = "UI_RankingPanel";
		/// <summary>
		/// Rows under table, in build order; ClearRanking destroys them all.
		/// </summary>
		private List<GameObject> itemOArr = new List<GameObject>();
		/// <summary>
		/// Rows under table2, built in step with itemOArr.
		/// </summary>
		private List<GameObject> itemHArr = new List<GameObject>();
		/// <summary>
		/// Static so the fetched list outlives a destroyed panel; HandleInfoRes replaces it when
		/// page 1 arrives, and Awake also resets it.
		/// </summary>
		private static List<Ranking> rankList = new List<Ranking>();
		/// <summary>
		/// Static friend list; unlike rankList, Awake does not reset it, so a new panel can redraw
		/// it without a request.
		/// </summary>
		private static List<FriendRanking> friendRankList = new List<FriendRanking>();
		/// <summary>
		/// Set in Awake and cleared in DestroyUI; the static handlers redraw only while it is not
		/// null.
		/// </summary>
		public static UI_RankingPanel self;
		/// <summary>
		/// While true, HandleInfoRes drops incoming replies. Senders and click handlers clear it
		/// before a request whose reply must be handled, and HandleInfoRes sets it again on the
		/// first reply it accepts.
		/// </summary>
		public static bool isShowOnce = false;
		/// <summary>
		/// Give or invite button last clicked; reply 114 and OnClickBtnOK change it later.
		/// </summary>
		public static GameObject go_Btn = null;
		/// <summary>
		/// Static, so the chosen tab survives reopening the panel.
		/// </summary>
		public static int sub_rank_type = (int)subRankType.type_Server;
		/// <summary>
		/// Friend record behind go_Btn; replies 114 and 119 and SendLineMessageGiven use its ids.
		/// </summary>
		public static FriendRanking friendHandle;

		public UIPanel rank_panel;
		public UIPanel rank_panel2;
		public UIButton rank_anim_btn;
		private UIScrollView sv_rank;
		private Transform tm_sv_rank;
		private bool isNoScroll;
		public UIButton rank_anim_btn2;
		private UIScrollView sv_rank2;
		private Transform tm_sv_rank2;

		public UIButton rankUI;
		public UITable table;
		public UIButton rankUI2;
		public UITable table2;

		int dis = 52;
		/// <summary>
		/// Vertical distance between rows; row k sits at y = -108 * k.
		/// </summary>
		int spaceH = 108;

		public UISprite bg2;

		public UIButton btn_world_rank;
		public UIButton btn_friend_rank;
		public UIButton btn_world_rank_un;
		public UIButton btn_friend_rank_un;

		public UISprite spr_world_liblobby;
		public UISprite spr_friend_liblobby;
		public UISprite spr_friend_liblobby_un;
		public UISprite spr_world_liblobby_un;

		private GameObject item_clone;
		private GameObject item_clone2;
		private GameObject item_clone_add;
		private GameObject item_clone2_add;

		public UILabel item_add_lab;

		public UILabel lab_clone;

		bool isOfficial = false;

		float rank_anim_btn_parent_y = 0;

		UnityEngine.Animation anim_main;
		AnimationState anim_main_state;

		public UISprite spr_rank_panel_1_liblobby;
		public UISprite spr_rank_panel_2_liblobby;

		/// <summary>
		/// rankList is replaced on every Awake, so a newly created panel asks the server for the
		/// world ranking again when it shows that tab.
		/// </summary>
		public override void Awake()
		{
			self = this;
			base.Awake();
			rankList = new List<Ranking>();
		}

		public override void  HideUI()
		{
 			 base.HideUI();
            this.gameObject.SetActive(false);
		}
		public override void DestroyUI()
		{
			base.DestroyUI();
			// Clearing self stops HandleInfoRes from drawing into a destroyed panel.
			self = null;
		}
		public override void ShowUI(System.Object objEx)
		{
			base.ShowUI(objEx);
			// A boxed int 0 hides the panel instead of showing it; null or any other value goes on
			// to show it.
			if (objEx != null)
			{
				if ((int)objEx == 0)
				{
					this.gameObject.SetActive(false);
					return;
				}
			}

			LabReadMoreFormLib();

			this.gameObject.SetActive(true);

			anim_main = this.transform.GetComponent<Animation>();
			anim_main_state = anim_main["Small"];

			// Depth 20 for this panel, 21 for its two panels and 22 for the scroll views, so each
			// layer draws over the one below.
			int parent_depth = 20;
			this.gameObject.GetComponent<UIPanel>().depth = parent_depth;
			rank_panel.depth = parent_depth + 1;
			rank_panel2.depth = parent_depth + 1;

			sv_rank = rankUI.transform.FindChild("rankPanel").GetComponent<UIScrollView>();
			sv_rank2 = rankUI2.transform.FindChild("rankPanel2").GetComponent<UIScrollView>();
			sv_rank.GetComponent<UIPanel>().depth = parent_depth + 2;
			sv_rank2.GetComponent<UIPanel>().depth = parent_depth + 2;

			tm_sv_rank = sv_rank.transform;
			tm_sv_rank2 = sv_rank2.transform;

			// These templates are cloned for each row: item_clone and item_clone_add go into
			// table, and the "2" versions into table2.
			item_clone = rankUI.transform.FindChild("Item_clone").gameObject;
			item_clone2 = rankUI2.transform.FindChild("Item_clone2").gameObject;
			item_clone_add = rankUI.transform.FindChild("Item_clone_add").gameObject;
			item_clone2_add = rankUI2.transform.FindChild("Item_clone2_add").gameObject;

			bg2 = rank_panel2.transform.FindChild("Background2").GetComponent<UISprite>();

			Transform parent = rank_anim_btn.transform.parent.parent;
			rank_anim_btn_parent_y = parent.localPosition.y;

			Transform parent2 = rank_anim_btn2.transform.parent.parent;

			// With no data a request is made; with data but no rows, rows are rebuilt; if rows
			// already exist, nothing is redrawn.
			if (sub_rank_type == (int)subRankType.type_Server)
			{
				if (rankList.Count <= 0)
				{					
					// Cleared so HandleInfoRes will accept the reply to this request.
					isShowOnce = false;
					SendMsg(1);
				}
				else if (itemOArr.Count <= 0 || itemHArr.Count <= 0)
				{
					RefreshList();
				}
			}
			else if (sub_rank_type == (int)subRankType.type_Friend)
			{
				if (friendRankList.Count <= 0)
				{
					isShowOnce = false;
					LoadFriendRank();
				}
				else if (itemOArr.Count <= 0 || itemHArr.Count <= 0)
				{
                    RefreshFriendList();
				}
			}
		}

		/// <summary>
		/// Reads the friend ranking cached by HandleInfoRes. An empty cache, or any exception while
		/// reading it, falls back to asking the server for page 1.
		/// </summary>
		void LoadFriendRank()
		{
			try
			{
				// Saved invite and give state is loaded first, since RefreshFriendList checks it
				// to choose each button's look.
				UI_Friend.LoadLocalInviteInfo();
				UI_Friend.LoadLocalGiveInfo();

				List<JSONObject> jsonList = FriendManage.LoadFriendRank();
				if (jsonList == null || jsonList.Count == 0)
				{
					SendFriendMsg(1);
					return;
				}
				else
				{
					for (int i = 0; i < jsonList.Count; i++)
					{
						FriendRanking tempInfo = new FriendRanking();
						tempInfo.userId = jsonList[i].optInt("userId");
						tempInfo.rankNum = jsonList[i].optInt("rankNum");
						tempInfo.money = jsonList[i].optInt("money");
						tempInfo.lv = jsonList[i].optInt("lv");
						tempInfo.sex = jsonList[i].optInt("sex");
						tempInfo.vipLev = jsonList[i].optInt("vipLev");
						tempInfo.openId = jsonList[i].optString("openId");
						tempInfo.nickName = jsonList[i].optString("nickName");
						tempInfo.headUrl = jsonList[i].optString("headUrl");
						// Appends without clearing; the callers in this file only get here while
						// friendRankList is empty.
						friendRankList.Add(tempInfo);
					}
					// Set so that a later reply is ignored until something clears the flag again.
					isShowOnce = true;
					ClearRanking();
					RefreshFriendList();
				}
			}
			catch (Exception e) 
			{
				SendFriendMsg(1);
				return;
			}
		}

		/// <summary>
		/// Runs on a tab switch: requests data when the chosen list is empty, otherwise rebuilds
		/// the rows from it.
		/// </summary>
		void GetRankInfoBySubRankType()
		{
			if (sub_rank_type == (int)subRankType.type_Server)
			{
				if (rankList.Count <= 0)
				{
					isShowOnce = false;
					SendMsg(1);
				}
				else
				{
					ClearRanking();
					RefreshList();
				}
			}
			else if (sub_rank_type == (int)subRankType.type_Friend)
			{
				if (friendRankList.Count <= 0)
				{
					isShowOnce = false;
					LoadFriendRank();
				}
				else
				{
					ClearRanking();
					RefreshFriendList();
				}
			}
		}

		/// <summary>
		/// Each row is detached before it is destroyed, which takes it out of its table at once,
		/// since Unity destroys objects only at the end of the frame; rows built in the same frame
		/// then do not mix with old ones.
		/// </summary>
		void ClearRanking()
		{
			for (int i = 0; i < itemOArr.Count; i++)
			{
				itemOArr[i].transform.parent = null;
                UnityEngine.Object.DestroyObject(itemOArr[i]);
			}
			itemOArr.Clear();

			for (int i = 0; i < itemHArr.Count; i++)
			{
				itemHArr[i].transform.parent = null;
                UnityEngine.Object.DestroyObject(itemHArr[i]);
			}
			itemHArr.Clear();
			// btn_GiveArr is emptied together with the rows so its indexes stay aligned with the
			// friend list.
			btn_GiveArr.Clear();
		}

        /// <summary>
        /// Give buttons of friend rows in list order, so btn_GiveArr[i] belongs to
        /// friendRankList[i]; OnClick relies on this.
        /// </summary>
        List<GameObject> btn_GiveArr = new List<GameObject>();

		/// <summary>
		/// Builds one row per friend in both tables, then an extra add row at the bottom of each.
		/// Rows are placed by list index, so the fourth friend (i = 3) sits at y = -324 and gets
		/// the plain rank sprite with label 4.
		/// </summary>
		void RefreshFriendList()
		{
			// Marks the friend tab as selected and shows the world tab as the unselected one.
			btn_world_rank.gameObject.SetActive(false);
			btn_friend_rank.gameObject.SetActive(true);
			btn_world_rank_un.gameObject.SetActive(true);
			btn_friend_rank_un.gameObject.SetActive(false);

			GameTools.SetPicUISprite(spr_rank_panel_1_liblobby, "by_level_title", true);

			for (int i = 0; i < friendRankList.Count; i++)
			{
				FriendRanking tempInfo = friendRankList[i];

                GameObject item = Instantiate(item_clone);
				item.SetActive(true);
				Transform trans = item.transform;
				trans.parent = table.transform;
				trans.localPosition = new Vector3(0, -spaceH * i, 0);
				trans.localScale = Vector3.one;

                GameObject btnGive = trans.FindChild("btnGive").gameObject;

                UISprite spr_btn = btnGive.transform.FindChild("Background").GetComponent<UISprite>();

				UISprite Rank_spr = trans.FindChild("head_sprBg/Rank_spr").GetComponent<UISprite>();
				UILabel rank_lab = trans.FindChild("head_sprBg/Rank_spr/rank_lab").GetComponent<UILabel>();
				rank_lab.gameObject.SetActive(false);
				// The first three rows get medal sprites with the number hidden; later rows show i
				// + 1 on the plain sprite.
				string pName = string.Empty;
				if (i == 0)
				{
					pName = "by_lobby_rank_1";
				}
				else if (i == 1)
				{
					pName = "by_lobby_rank_2";
				}
				else if (i == 2)
				{
					pName = "by_lobby_rank_3";
				}
				else
				{
					rank_lab.gameObject.SetActive(true);
					rank_lab.text = (i + 1).ToString();
					pName = "by_lobby_rank_4";
				}
				GameTools.SetPicUISprite(Rank_spr, pName, true);
				rank_lab.text = (i + 1).ToString();

				UITexture head_tex = trans.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
				FriendManage.DownloadFriendHead(tempInfo.headUrl, null, head_tex, null);

				UILabel name_lab = trans.FindChild("name_lab").GetComponent<UILabel>();
				UISprite vip_spr = trans.FindChild("vip_spr").GetComponent<UISprite>();
				UILabel vip_lab = trans.FindChild("vip_spr/lab_vip").GetComponent<UILabel>();
				vip_spr.gameObject.SetActive(false);

				name_lab.text = tempInfo.nickName;
				GameTools.SetLabText_LimitW(name_lab, 154, 138);

                UISprite sex_spr = trans.FindChild("sex_spr").GetComponent<UISprite>();
				GameTools.SetPicUISprite(sex_spr, tempInfo.sex == 0 ? "by_lobby_rank_male" : "by_lobby_rank_female", true);
				// The sex sprite is chosen but kept hidden.
				sex_spr.gameObject.SetActive(false);

				vip_spr.gameObject.SetActive(tempInfo.vipLev > 0);
				vip_lab.text = tempInfo.vipLev.ToString();

				UILabel mo_lab = trans.FindChild("Mo_spr/mo_lab").GetComponent<UILabel>();
				mo_lab.text = Tools.TranslateValueToStr02(tempInfo.money);

				UILabel lv_lab = trans.FindChild("Lv_spr/lv_lab").GetComponent<UILabel>();
				if (tempInfo.lv > 0)
				{
					lv_lab.text = "LV." + tempInfo.lv;
				}
				else
				{
					lv_lab.text = string.Empty;
				}

                // A friend with a game account (userId and lv both above 0) gets a give button,
                // shown as used once isHaveNum reports a gift. Others get an invite button when
                // they have an openId, hidden once invited, and no button at all without one.
                if (tempInfo.userId > 0 && tempInfo.lv > 0)
				{
					if (UI_Friend.isHaveNum(tempInfo.userId))
					{
                        PicLib.SetUISpriteByNum(spr_btn, "by_hy_yxhy_z2");
					}
					else 
					{
                        PicLib.SetUISpriteByNum(spr_btn, "by_hy_yxhy_z");
					}
				}
				else
				{
					if (string.IsNullOrEmpty(tempInfo.openId))
					{
						btnGive.gameObject.SetActive(false);
					}
					else
					{
						if (BY_GlobalData.g_bLineVerify)
						{
                            PicLib.SetUISpriteByNum(spr_btn, "by_jlb_lobby_btn_yq_ico");
						}
						else
						{
							PicLib.SetUISpriteByNum(spr_btn, "by_hy_yxhy_z");
						}
						
						if (UI_Friend.IsHaveInvited(tempInfo.openId))
						{
							btnGive.gameObject.SetActive(false);
						}
					}
				}

                // Added for every friend row, even when hidden, to keep indexes aligned with
                // friendRankList.
                btn_GiveArr.Add(btnGive);
                AddClick(btnGive);

				itemOArr.Add(item);

                // Matching row in table2, showing only rank, head and VIP.
                GameObject item2 = Instantiate(item_clone2);
				item2.SetActive(true);
				trans = item2.transform;
				trans.parent = table2.transform;
				trans.localPosition = new Vector3(0, -spaceH * i, 0);
				trans.localScale = Vector3.one;

				Rank_spr = trans.FindChild("head_sprBg/Rank_spr").GetComponent<UISprite>();
				rank_lab = trans.FindChild("head_sprBg/Rank_spr/rank_lab").GetComponent<UILabel>();
				rank_lab.text = string.Empty;
				rank_lab.gameObject.SetActive(false);
				pName = string.Empty;
				if (i == 0)
				{
					pName = "by_lobby_rank_1";
				}
				else if (i == 1)
				{
					pName = "by_lobby_rank_2";
				}
				else if (i == 2)
				{
					pName = "by_lobby_rank_3";
				}
				else
				{
					rank_lab.gameObject.SetActive(true);
					rank_lab.text = (i + 1).ToString();
					pName = "by_lobby_rank_4";
				}
				GameTools.SetPicUISprite(Rank_spr, pName, true);

				head_tex = trans.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
				FriendManage.DownloadFriendHead(tempInfo.headUrl, null, head_tex, null);

				vip_spr = trans.FindChild("vip_spr").GetComponent<UISprite>();
				vip_lab = trans.FindChild("vip_spr/lab_vip").GetComponent<UILabel>();
				vip_spr.gameObject.SetActive(false);
				vip_spr.gameObject.SetActive(tempInfo.vipLev > 0);
				vip_lab.text = tempInfo.vipLev.ToString();

				itemHArr.Add(item2);
			}
			// The add row goes after the last friend, at y = -108 * Count, and is added even when
			// the list is empty; OnClick recognizes it by the name set here.
			if (friendRankList.Count >= 0)
			{
                GameObject item = Instantiate(item_clone_add);
				item.name = "item_clone_add";
				item.SetActive(true);
				Transform trans = item.transform;
				trans.parent = table.transform;
				trans.localPosition = new Vector3(0, -spaceH * (friendRankList.Count), 0);
				trans.localScale = Vector3.one;
				AddClick(item);
				itemOArr.Add(item);

                item = Instantiate(item_clone2_add);
				item.name = "item_clone2_add";
				item.SetActive(true);
				trans = item.transform;
				trans.parent = table2.transform;
				trans.localPosition = new Vector3(0, -spaceH * (friendRankList.Count), 0);
				trans.localScale = Vector3.one;
				AddClick(item);
				itemHArr.Add(item);
			}

            //脚本初始化位置
			SpringPanel.Begin(sv_rank.gameObject, new  Vector3(0,0,0), 100.0f);
			SpringPanel.Begin(sv_rank2.gameObject, new Vector3(0, 0, 0), 100.0f);

		}

		/// <summary>
		/// Builds the world ranking rows. At most the last ten entries are shown: with 25 entries,
		/// i runs from 15 to 24. The rank label uses i, and the position counts from starSentry.
		/// </summary>
		void RefreshList()
		{
			// Marks the world tab as selected.
			btn_world_rank.gameObject.SetActive(true);
			btn_friend_rank.gameObject.SetActive(false);
			btn_world_rank_un.gameObject.SetActive(false);
			btn_friend_rank_un.gameObject.SetActive(true);

			GameTools.SetPicUISprite(spr_rank_panel_1_liblobby, "by_level_title02", true);

			int starSentry = rankList.Count - 10;
			if (starSentry < 0) starSentry = 0;

			for (int i = starSentry; i < rankList.Count; i++)
			{
				Ranking tempInfo = rankList[i];

				GameObject item = GameObject.Instantiate(item_clone);
				item.SetActive(true);
				Transform trans = item.transform;
				trans.parent = table.transform;
				// Rows count from starSentry, so the first shown entry sits at y = 0.
				trans.localPosition = new Vector3(0, -spaceH * (i - starSentry), 0);
				trans.localScale = Vector3.one;

                GameObject btnGive = trans.FindChild("btnGive").gameObject;

				UISprite Rank_spr = trans.FindChild("head_sprBg/Rank_spr").GetComponent<UISprite>();
				UILabel rank_lab = trans.FindChild("head_sprBg/Rank_spr/rank_lab").GetComponent<UILabel>();
				rank_lab.gameObject.SetActive(false);
				string pName = string.Empty;
				// Medal sprites depend on the list index, so they appear only when starSentry is
				// below 3, that is, when the list has at most 12 entries.
				if (i == 0)
				{
					pName = "by_lobby_rank_1";
				}
				else if (i == 1)
				{
					pName = "by_lobby_rank_2";
				}
				else if (i == 2)
				{
					pName = "by_lobby_rank_3";
				}
				else
				{
					rank_lab.gameObject.SetActive(true);
					rank_lab.text = (i + 1).ToString();
					pName = "by_lobby_rank_4";
				}
				GameTools.SetPicUISprite(Rank_spr, pName, true);
				rank_lab.text = (i + 1).ToString();

				UITexture head_tex = trans.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
				FriendManage.DownloadFriendHead(tempInfo.headUrl, null, head_tex, null);

				UILabel name_lab = trans.FindChild("name_lab").GetComponent<UILabel>();
				UISprite vip_spr = trans.FindChild("vip_spr").GetComponent<UISprite>();
				UILabel vip_lab = trans.FindChild("vip_spr/lab_vip").GetComponent<UILabel>();
				vip_spr.gameObject.SetActive(false);
				// nameAndSex holds "name,sex,vip" as assembled in HandleInfoRes. For "abc,1,3" the
				// name is abc, the female sprite is picked but hidden, and VIP shows with label 3.
				// A short reply tail leaves fewer parts, which the Length checks skip.
				string[] info = Tools.splitStr(tempInfo.nameAndSex, ",");

				if (info != null)
				{
					name_lab.text = info[0];
					if (info.Length > 1)
					{
						UISprite sex_spr = trans.FindChild("sex_spr").GetComponent<UISprite>();
						GameTools.SetPicUISprite(sex_spr, int.Parse(info[1]) == 0 ? "by_lobby_rank_male" : "by_lobby_rank_female", true);
						sex_spr.gameObject.SetActive(false);
					}
					if (info.Length > 2)
					{
						vip_spr.gameObject.SetActive(int.Parse(info[2]) > 0);
						vip_lab.text = info[2];
					}
				}

				GameTools.SetLabText_LimitW(name_lab, 154, 138);
				
				UILabel mo_lab = trans.FindChild("Mo_spr/mo_lab").GetComponent<UILabel>();
				mo_lab.text = Tools.TranslateValueToStr02(tempInfo.money);

				UILabel lv_lab = trans.FindChild("Lv_spr/lv_lab").GetComponent<UILabel>();
				lv_lab.text = "LV." + tempInfo.lv;

				// World rows never show the give button.
				btnGive.gameObject.SetActive(false);

				itemOArr.Add(item);

				item = GameObject.Instantiate(item_clone2);
				item.SetActive(true);
				trans = item.transform;
				trans.parent = table2.transform;
				trans.localPosition = new Vector3(0, -spaceH * (i - starSentry), 0);
				trans.localScale = Vector3.one;

				Rank_spr = trans.FindChild("head_sprBg/Rank_spr").GetComponent<UISprite>();
				rank_lab = trans.FindChild("head_sprBg/Rank_spr/rank_lab").GetComponent<UILabel>();
				rank_lab.text = string.Empty;
				rank_lab.gameObject.SetActive(false);
				pName = string.Empty;
				if (i == 0)
				{
					pName = "by_lobby_rank_1";
				}
				else if (i == 1)
				{
					pName = "by_lobby_rank_2";
				}
				else if (i == 2)
				{
					pName = "by_lobby_rank_3";
				}
				else
				{
					rank_lab.gameObject.SetActive(true);
					rank_lab.text = (i + 1).ToString();
					pName = "by_lobby_rank_4";
				}
				GameTools.SetPicUISprite(Rank_spr, pName, true);

				head_tex = trans.FindChild("head_sprBg/head_tex").GetComponent<UITexture>();
				FriendManage.DownloadFriendHead(tempInfo.headUrl, null, head_tex, null);

				vip_spr = trans.FindChild("vip_spr").GetComponent<UISprite>();
				vip_lab = trans.FindChild("vip_spr/lab_vip").GetComponent<UILabel>();
				vip_spr.gameObject.SetActive(false);
				// Reuses the split parts from the table row above.
				if (info != null && info.Length > 2)
				{
					vip_spr.gameObject.SetActive(int.Parse(info[2]) > 0);
					vip_lab.text = info[2];
				}

				itemHArr.Add(item);
			}

			SpringPanel.Begin(sv_rank.gameObject, new Vector3(0, 0, 0), 100.0f);
			SpringPanel.Begin(sv_rank2.gameObject, new Vector3(0, 0, 0), 100.0f);
		}

		void LoadAndSend()
		{
			
		}

		/// <summary>
		/// Every click is ignored while UIManager.isAllowClickOpenUI is true.
		/// </summary>
		protected override void OnClick(GameObject go)
		{
			if (GlobalVO.UIManager.isAllowClickOpenUI)
			{
				return;
			}
			// Restores the lobby panels and plays the Small animation from its start.
			if (go == rank_anim_btn.gameObject)
			{
				UI_Lb_Top.self.gameObject.SetActive(true);
				UI_Lb_Bottom.self.gameObject.SetActive(true);
				UI_ModeSelect.self.gameObject.SetActive(true);
				UI_RunningPackLlight.self.gameObject.SetActive(true);

				anim_main_state.time = 0;
				
				anim_main["Small"].speed = 1;
				anim_main.Play();
				UI_ModeSelect.self.Play_anim_main(1);
			}
			else if (go == rank_anim_btn2.gameObject)
			{
                //显示Tip
                InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
			}
			else if (go == btn_world_rank_un.gameObject)
			{
				if (sub_rank_type != (int)subRankType.type_Server)
				{
					sub_rank_type = (int)subRankType.type_Server;
					GetRankInfoBySubRankType();
				}
			}
			else if (go == btn_friend_rank_un.gameObject)
			{
				// Guests get a prompt whose callbacks lead back to login, and the tab does not
				// change.
				if (BY_GlobalData.IsGuest())
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_318")
                                       , TextLib.GetText("alert_035")
                                       , UI_Lb_Bottom.self.CallBack_BackLogin, true
                                       , null, 0, UI_Lb_Bottom.self.CallBack_BackLogin);
					return;
				}
				if (sub_rank_type != (int)subRankType.type_Friend)
				{
					sub_rank_type = (int)subRankType.type_Friend;
					GetRankInfoBySubRankType();
				}
			}
			else if (go == btn_world_rank.gameObject || go == btn_friend_rank.gameObject)
			{
			}
			else if (go.name == "item_clone_add" || go.name == "item_clone2_add")
			{
				// Add rows are named in RefreshFriendList; the panel's return animation runs
				// through Click_On_UI_LbBg before UI 171 opens.
				UI_RankingPanel.Click_On_UI_LbBg();
				UIManager.OpenUI("171", null );
			}
			else
			{
                // The index i of the clicked give button is also the friend's index in
                // friendRankList.
                for (int i = 0; i < btn_GiveArr.Count; i++)
                {
                    if (go == btn_GiveArr[i])
                    {
                        if (sub_rank_type == (int)subRankType.type_Server)
						{
							//显示Tip
                            InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_161"));
						}
						else if (sub_rank_type == (int)subRankType.type_Friend)
						{
							// Game players get a gift unless isHaveNum reports one already given
							// (alert_348) or isHaveCount is true (alert_462). go_Btn and
							// friendHandle are stored so a later reply can update this button.
							if (friendRankList[i].userId > 0 && friendRankList[i].lv > 0)
							{
								if (UI_Friend.isHaveNum(friendRankList[i].userId))
								{
									BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_348"), null
                                        , null, false
                                        , null, 10);
									return;
								}

								if (UI_Friend.isHaveCount())
								{
									BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_462"), null
                                        , null, false
                                        , null, 10);
									return;
								}

                                go_Btn = btn_GiveArr[i];
								isShowOnce = false;
								friendHandle = friendRankList[i];

								UI_Friend.SendMsg_GiveMoney(friendRankList[i].userId);
							}
							else if (!string.IsNullOrEmpty(friendRankList[i].openId))
							{
								if (UI_Friend.IsHaveInvited(friendRankList[i].openId))
								{
									//显示Tip
                                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_642"));
									return;
								}
								
								go_Btn = btn_GiveArr[i];
								friendHandle = friendRankList[i];

								if (BY_GlobalData.g_bLineVerify)
								{
									BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_622"), TextLib.GetText("alert_001")
                                        , OnClickBtnOK, false
                                        , null, 0, null, true);
								}
								else
								{
									BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_676"), TextLib.GetText("alert_035")
                                        , OnClickBtnOK, true
                                        , null, 0, null, 0);
								}
							}
						}
                        return;
                    }
                }
			}
		}

		/// <summary>
		/// Runs when the invite prompt is confirmed: hides the button, records the invite locally
		/// and sends it to the server.
		/// </summary>
		public void OnClickBtnOK()
		{
			isShowOnce = false;

			go_Btn.SetActive(false);

			UI_Friend.SetInvitedInfo(friendHandle.openId);
			UI_Friend.SendMsg_SendInviteInfo(friendHandle.openId);
		}

		/// <summary>
		/// Static entry point for other panels. It acts only when a panel exists and rank_panel
		/// sits at a positive x, then restores the lobby panels and plays Small from its start, as
		/// rank_anim_btn does.
		/// </summary>
		public static void Click_On_UI_LbBg()
		{
			if (self != null)
			{
				if (self.rank_panel.transform.localPosition.x > 0)
				{
					UI_Lb_Top.self.gameObject.SetActive(true);
					UI_Lb_Bottom.self.gameObject.SetActive(true);
					UI_ModeSelect.self.gameObject.SetActive(true);
					UI_RunningPackLlight.self.gameObject.SetActive(true);
					self.anim_main_state.time = 0;

					self.anim_main["Small"].speed = 1;
					self.anim_main.Play();
					UI_ModeSelect.self.Play_anim_main(1);
				}
			}
		}

		/// <summary>
		/// Calls Play_anim_main with 0, where the other calls in this file pass 1.
		/// </summary>
		private void Play_anim_main_big()
		{
			UI_ModeSelect.self.Play_anim_main(0);
		}


		/// <summary>
		/// Page of the last request; a reply for page 1 replaces its list, while later pages
		/// append.
		/// </summary>
		static int sendPage = 1;
		/// <summary>
		/// One flag covers both request kinds, so while either is waiting, both SendMsg and
		/// SendFriendMsg return without sending.
		/// </summary>
		static bool isSending = false;

		public static void SendMsg(int page)
		{
			CPrint.printString("UI_RankingPanelSendMsg --- isSending =" + isSending);
			if (isSending)
			{
				return;
			}

			sendRank reqInfo = new sendRank();
			reqInfo.page = page;

			sendPage = page;

			isSending = true;

			// Type 69 is the branch HandleInfoRes uses for the world ranking.
			BY_LbHttpMsgReq.HttpSendMsg((byte)69, reqInfo);
		}

		public static void SendFriendMsg(int page)
		{
			CPrint.printString("UI_RankingPanelSendFriendMsg --- isSending =" + isSending);
			if (isSending)
			{
				return;
			}

			sendFriendRank reqInfo = new sendFriendRank();
			reqInfo.szQQOpenId = Utilities.StringUtils.EraseZeroTail(BY_GlobalData.g_openId);
			reqInfo.szQQOpenKey = Utilities.StringUtils.EraseZeroTail(BY_GlobalData.g_openKey);
			reqInfo.iPid = Tools.str2int(BY_GlobalData.g_pid);
			reqInfo.page = page;

			sendPage = page;

			isSending = true;

			// Type 71 matches the friend branch of HandleInfoRes.
			BY_LbHttpMsgReq.HttpSendMsg((byte)71, reqInfo);
		}

		/// <summary>
		/// Handles replies 69, 71, 114 and 119. The first reply accepted sets isShowOnce, so later
		/// ones are dropped until a sender clears it; an empty payload is dropped after the flags
		/// are set.
		/// </summary>
		public static void HandleInfoRes(byte[] pMsg,int iMsgType)
        {
			if (isShowOnce)
			{
				return;
			}

			isShowOnce = true;
			isSending = false;

			if (pMsg == null || pMsg.Length <= 0)
			{
				return;
			}
			if (iMsgType == 69)
			{
				if (sendPage == 1)
				{
					rankList = new List<Ranking>();
				}

				int startIndex = 0;
				// startIndex is then set to the header size, so records are read at fixed steps.
				// With mCount 3 they start at pstLen, pstLen + itemLen and pstLen + 2 * itemLen,
				// and the tail starts at pstLen + 3 * itemLen.
				Msg_result ms_result = XConvert.ToObject<Msg_result>(pMsg, ref startIndex);
				CPrint.printString("iResult=" + ms_result.iResult);
				CPrint.printString("mCount=" + ms_result.mCount);

				if (ms_result.iResult == 0)
				{
					int pstLen = XConvert.GetObjectSize<Msg_result>();
					int itemLen = XConvert.GetObjectSize<Ranking>();

					int itemOfsset = pstLen;
					startIndex = itemOfsset;

					for (int i = 0; i < ms_result.mCount; i++)
					{
						Ranking itemInfo = XConvert.ToObject<Ranking>(pMsg, ref startIndex);
						CPrint.printString("nameAndSex = " + itemInfo.nameAndSex + ",money = " + itemInfo.money);
						rankList.Add(itemInfo);
						itemOfsset = itemOfsset + itemLen;
						startIndex = itemOfsset;
					}

					// The tail holds one sex byte per entry, then, per entry, a VIP byte and an
					// int; the bytes are appended to nameAndSex as ",sex" and ",vip". Both loops
					// cover all of rankList. A short tail throws, which stops the appending, and
					// RefreshList copes with the missing parts.
					try
					{
						DataInputStream dis = new DataInputStream(pMsg, startIndex);
						for (int i = 0; i < rankList.Count; i++)
						{
							byte sex = dis.ReadByte();
							Ranking info = rankList[i];
							info.nameAndSex = info.nameAndSex + "," + sex;
						}
						for (int i = 0; i < rankList.Count; i++)
						{
							byte vipLev = dis.ReadByte();
							int headUrlLen = dis.ReadInt();
							Ranking info = rankList[i];
							info.nameAndSex = info.nameAndSex + "," + vipLev;
						}
					}
					catch (Exception e)
					{
					}
		            
					if (self != null)
					{
						self.lab_clone.gameObject.SetActive(false);

						self.ClearRanking();
						self.RefreshList();
					}
				}
			}
			else if (iMsgType == 71)
			{
				if (sendPage == 1)
				{
					friendRankList = new List<FriendRanking>();
				}

				int startIndex = 0;
				Msg_result ms_result = XConvert.ToObject<Msg_result>(pMsg, ref startIndex);
				CPrint.printString("iResult=" + ms_result.iResult);
				CPrint.printString("mCount=" + ms_result.mCount);

				if (ms_result.iResult == 0)
				{
					int pstLen = XConvert.GetObjectSize<Msg_result>();
					int itemLen = XConvert.GetObjectSize<FriendRanking>();

					int itemOfsset = pstLen;
					startIndex = itemOfsset;

					for (int i = 0; i < ms_result.mCount; i++)
					{
						FriendRanking itemInfo = XConvert.ToObject<FriendRanking>(pMsg, ref startIndex);
						
						friendRankList.Add(itemInfo);
						itemOfsset = itemOfsset + itemLen;
						startIndex = itemOfsset;
					}

					// Writes the list as a JSON array for LoadFriendRank to read next time. Each
					// object also gets the current local time, which LoadFriendRank does not read.
					if (friendRankList.Count > 0)
					{
						System.Text.StringBuilder jsonCache = new System.Text.StringBuilder();
						jsonCache.Append("[");
						for (int i = 0; i < friendRankList.Count; i++)
						{
							jsonCache.Append("{");
							jsonCache.Append("\"time\":" + Tools.GetTime_Local() + ",");
							jsonCache.Append("\"userId\":" + friendRankList[i].userId + ",");
							jsonCache.Append("\"rankNum\":" + friendRankList[i].rankNum + ",");
							jsonCache.Append("\"money\":" + friendRankList[i].money + ",");
							jsonCache.Append("\"lv\":" + friendRankList[i].lv + ",");
							jsonCache.Append("\"sex\":" + friendRankList[i].sex + ",");
							jsonCache.Append("\"vipLev\":" + friendRankList[i].vipLev + ",");
							jsonCache.Append("\"openId\":\"" + friendRankList[i].openId + "\",");
							jsonCache.Append("\"nickName\":\"" + friendRankList[i].nickName + "\",");
							jsonCache.Append("\"headUrl\":\"" + friendRankList[i].headUrl + "\"");
							jsonCache.Append("}");
							if (i < friendRankList.Count - 1)
							{
								jsonCache.Append(",");
							}
						}
						jsonCache.Append("]");

						FriendManage.SaveFriendRank(jsonCache.ToString());
					}

					if (self != null)
					{
						self.lab_clone.gameObject.SetActive(false);

						self.ClearRanking();
						self.RefreshFriendList();
					}
				}
			}
			else if (iMsgType == 119)
			{
				if (pMsg == null || pMsg.Length <= 0)
				{
					return;
				}
				Msg_result_SendInviteInfo ms_result = XConvert.ToObject<Msg_result_SendInviteInfo>(pMsg);
				CPrint.printString("iResult=" + ms_result.iResult);

				// On success, records a task count, sends the invited friend a LINE message and
				// shows a tip; any other result shows alert_642.
				if (ms_result.iResult == 0)
				{
					Task.AddTaskTimes(24, 1);
					LineSdk.SendMessage(friendHandle.openId, TextLib.GetText("alert_624"));
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_623"));
				}
				else
				{
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_642"));
				}
			}
			else if (iMsgType == 114)
			{
				if (pMsg == null || pMsg.Length <= 0)
				{
					return;
				}
				// Reply to a gift: records it, switches the remembered button to the "given"
				// sprite, then shows a tip or, when the friend has an openId and g_bLineVerify is
				// off, offers to send a LINE message.
				UI_Friend.SetGiveInfo(friendHandle.userId);

                UISprite spr_btn = go_Btn.transform.FindChild("Background").GetComponent<UISprite>();
                PicLib.SetUISpriteByNum(spr_btn, "by_hy_yxhy_z2");

				
				if (BY_GlobalData.g_bLineVerify || string.IsNullOrEmpty(friendHandle.openId))
				{
					
                    InsideMsgUtil.SendInsideMsg("-206", TextLib.GetText("alert_355"));
				}
				else
				{
					BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_676")
                        , TextLib.GetText("alert_035")
                        , SendLineMessageGiven, true
                        , null, 0, null, 0);
				}
			}
        }

		/// <summary>
		/// Runs when that offer is confirmed.
		/// </summary>
		static void SendLineMessageGiven()
		{
			LineSdk.SendMessage(friendHandle.openId, TextLib.GetText("alert_353"));
		}

		/// <summary>
		/// Plays Small starting at 0.4 seconds instead of at its start.
		/// </summary>
		public void PlayMoveAnim()
		{
			anim_main_state.time = 0.4f;

			anim_main["Small"].speed = 1f;
			anim_main.Play();
		}

		/// <summary>
		/// Returns unless isReadFromLib is set; otherwise swaps the add-row text and the title and
		/// tab sprites for another set.
		/// </summary>
		private void LabReadMoreFormLib()
		{
			if (!isReadFromLib)
			{
				return;
			}

			item_add_lab.text = TextLib.GetText("alert_683");

			GameTools.SetPicUISprite(spr_rank_panel_1_liblobby, "by_level_title02", true);
			GameTools.SetPicUISprite(spr_rank_panel_2_liblobby, "by_lobby_phb", true);
			GameTools.SetPicUISprite(spr_world_liblobby, "by_level_qq02", true);
			GameTools.SetPicUISprite(spr_friend_liblobby, "by_level_hy02", true);
			GameTools.SetPicUISprite(spr_friend_liblobby_un, "by_level_hy01", true);
			GameTools.SetPicUISprite(spr_world_liblobby_un, "by_level_qq01", true);
		}
	}
}
