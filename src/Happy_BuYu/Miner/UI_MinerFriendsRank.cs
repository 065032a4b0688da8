/*
 * Shows up to three friend ranking entries for the current miner level, taken from
 * BY_GoldenMinerData.m_FriendRankDataArr, where each entry holds a user id and a score. ShowUI
 * calls the base ShowUI only when that data is non-empty; with no data every slot stays hidden.
 * The player's own entry takes its head and details from the lobby, while other entries look up
 * the friend and download their head picture.
 */
using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.Lobby;

namespace Happy_BuYu.Miner
{
	public class UI_MinerFriendsRank : Happy_BuYu.UITool.BY_BasePanel
	{
		private const string TAG = "UI_MinerFriendsRank ";
		public static UI_MinerFriendsRank self;
		
		public GameObject[] goArr_FriendsRank;
		public Transform parentNode;
		
		public override void ShowUI (object objEx)
		{
			SetFriendRankShow ();
		}
		
		public override void HideUI ()
		{
			base.HideUI ();
		}
		
		void Awake ()
		{
			self = this;
			base.Awake ();
			// Exactly three slots, hidden until filled, so entries beyond the third are never
			// shown.
			goArr_FriendsRank = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				goArr_FriendsRank [i] = transform.FindChild ("spr_FriendsRank" + (i + 1)).gameObject;
				goArr_FriendsRank [i].gameObject.SetActive (false);
			}
		}

		protected override void OnClick (GameObject go)
		{
		}

		private void SetFriendRankShow ()
		{
			if (BY_GoldenMinerData.m_FriendRankDataArr != null && BY_GoldenMinerData.m_FriendRankDataArr.Length > 0) {
				for (int i = 0; i < goArr_FriendsRank.Length; i++) {
					if (i < BY_GoldenMinerData.m_FriendRankDataArr.Length) {
						//设置界面位置:
						Vector3 pos = goArr_FriendsRank [i].transform.localPosition;
						// Slots are centred with 360 spacing, x = -180 * (n - 1) + 360 * i, so two
						// entries sit at -180 and 180.
						pos.x = (BY_GoldenMinerData.m_FriendRankDataArr.Length - 1) * -180 + i * 360;
						goArr_FriendsRank [i].transform.localPosition = pos;
						goArr_FriendsRank [i].SetActive (true);
						
						UILabel lb_FriendLv = goArr_FriendsRank [i].transform.FindChild ("lb_FriendLv").GetComponent<UILabel> ();
						UILabel lb_FriendName = goArr_FriendsRank [i].transform.FindChild ("lb_FriendName").GetComponent<UILabel> ();
						UILabel lb_FriendScore = goArr_FriendsRank [i].transform.FindChild ("lb_FriendScore").GetComponent<UILabel> ();
						UITexture tex_FriendHead = goArr_FriendsRank [i].transform.FindChild ("tex_FriendHead").GetComponent<UITexture> ();
						//如果是玩家自己
						if (BY_GoldenMinerData.m_FriendRankDataArr [i] [0] == GDUtil.globalParams.m_iUserId) {
							Texture headTex;
							// A lobby head texture with this name is replaced by the by_mail_head
							// asset.
							if (UI_Lb_Top.self.tex_RoleHead.mainTexture.name.Equals ("by_lobby_head_")) {
								headTex = AssetUtil.GetAsset (0, "Common/texture/by_mail_head") as Texture;
							} else {
								headTex = UI_Lb_Top.self.tex_RoleHead.mainTexture;
							}
							tex_FriendHead.mainTexture = headTex;
							BY_LbPlayerNode playerNode = GDUtil.myPlay as BY_LbPlayerNode;
							lb_FriendLv.text = "Lv." + playerNode.m_iBuYuLevel;
							lb_FriendName.text = playerNode.m_szNickName;
							GameTools.SetLabText_LimitW (lb_FriendName, 240, 200);
							lb_FriendScore.text = BY_GoldenMinerData.m_FriendRankDataArr [i] [1].ToString ();
						} else {
							Friend playerFriend = FriendManage.GetRankFriendById (BY_GoldenMinerData.m_FriendRankDataArr [i] [0]);
							lb_FriendLv.text = "Lv." + playerFriend.lv;
							lb_FriendName.text = playerFriend.nickName;
							lb_FriendScore.text = BY_GoldenMinerData.m_FriendRankDataArr [i] [1].ToString ();
							// Each slot downloads to its own file, friend0.png to friend2.png
							// under MinerFriend, so slots never overwrite each other's picture.
							DownloadPicture.DownloadPic (playerFriend.headIconUrl, GameSet.resFullPath + "MinerFriend/friend" + i + ".png", false, tex_FriendHead, null, true);
						}
					} else {
						goArr_FriendsRank [i].gameObject.SetActive (false);
					}
				}
				// The base ShowUI runs only after the slots have been filled.
				base.ShowUI (null);
			}else{
				//隐藏排行榜
				for (int i = 0; i < goArr_FriendsRank.Length; i++) {
					goArr_FriendsRank [i].gameObject.SetActive (false);
				}
			}

		}
		
		public override void DestroyUI ()
		{
			base.DestroyUI ();
			self = null;
		}
	}
}
