/*
 * Drives a lobby side panel that lists either the player's friends or recommended players, and
 * slides it in and out with the "AQ_Move" animation. ShowUI must run before any other member: it
 * caches the animation, the scroll views and the row templates, and sets panel depths. The first
 * click on the small button asks the server for the friend list. The reply arrives in
 * CallBack_Send, which fills the rows and plays the slide. Message type 110 selects the friend
 * list and any other value selects the recommended list.
 */
namespace Happy_BuYu.Lobby {
	using Happy_BuYu.GlobalVO;
	using Happy_BuYu;
	using System.Collections.Generic;
	using Happy_BuYu.UITool;

	using UnityEngine;
	using PokerCommon.Util;

	public class AQ_Friend : BY_BasePanel {
		const string TAG = "AQ_Friend";
		public static AQ_Friend self = null;

		public UIButton rank_anim_btn_small;
		public UISprite spr_btn_Friend_Bg01;
		public UISprite spr_btn_Friend_Bg02;
		public UIButton btn_Friend01;
		public UIButton btn_Friend02;
		public UIButton btn_Recommend01;
		public UIButton btn_Recommend02;
		public UILabel lab_NoFriend;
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
		
		List<GameObject> btnRArr = new List<GameObject>();
		GameObject item_clone;
		GameObject item_clone2;
		public UILabel lab_clone;
		bool isOfficial;


		int dis = 52;
		int spaceH = 68;
		/// <summary>
		/// Request progress: -1 means nothing has been sent, 0 means a request is pending, and 1
		/// means its reply was handled. Only a value of -1 lets a click send a request.
		/// </summary>
		int SendGetFriendList_state = -1;
		
		float rank_anim_btn_parent_y;
		
		Animation anim_main;
		AnimationState anim_main_state;


		public override void Awake() {
			self = this;
			base.Awake ();
		}





		/// <summary>
		/// showUI , hideUI
		/// </summary>
		public override void HideUI()		{
			base.HideUI ();
			this.gameObject.SetActive (false);
		}

		public override void DestroyUI() {
			base.DestroyUI();
			self = null;
		}
		public override void ShowUI(object objEx)		{
			base.ShowUI(objEx);
			anim_main = transform.GetComponent<Animation>(); anim_main_state = anim_main["AQ_Move"]; anim_main["AQ_Move"].speed = 100;
			this.gameObject.SetActive(true);
			// Depths layer the panels: the main panel is 20, both rank panels are 21 and both
			// scroll panels are 22, so each list draws above its frame.
			int basicDepth = 20;
			this.gameObject.GetComponent<UIPanel>().depth = basicDepth;
			rank_panel.depth = basicDepth + 1;
			rank_panel2.depth = basicDepth + 1;
			sv_rank = rankUI.transform.FindChild("rankPanel").GetComponent<UIScrollView>();
			sv_rank2 = rankUI2.transform.FindChild("rankPanel2").GetComponent<UIScrollView>();
			sv_rank.GetComponent<UIPanel>().depth = basicDepth + 2;
			sv_rank2.GetComponent<UIPanel>().depth = basicDepth + 2;
			tm_sv_rank = sv_rank.transform;
			tm_sv_rank2 = sv_rank2.transform;
			
			item_clone = rankUI.transform.FindChild("Item_clone").gameObject;
			item_clone2 = rankUI2.transform.FindChild("Item_clone2").gameObject;
			Transform rank_anim_btn_parent = rank_anim_btn.transform.parent.parent;
			rank_anim_btn_parent_y = rank_anim_btn_parent.localPosition.y;
			Transform rank_anim_btn2_parent = rank_anim_btn2.transform.parent.parent;
			lab_NoFriend.text = TextLib.GetText("alert_325");
		}




		public void CallBack_Send(int byMsgType)
		{
			RefreshFriendList(byMsgType);
			// Only the reply to the request sent from the small button slides the panel, because
			// that is the only time the state is 0. Later callbacks just rebuild the rows.
			if(SendGetFriendList_state == 0)
			{
				SendGetFriendList_state = 1;
				// Starting at the clip's end with speed -1 plays AQ_Move backwards.
				anim_main_state.time = anim_main["AQ_Move"].clip.length; anim_main["AQ_Move"].speed = -1; anim_main.Play();
			}
		}

		void RefreshFriendList(int byMsgType)
		{
			// Every row is hidden first, so rows left over from a longer earlier list stay hidden.
			// For example, after 5 friends and then 3 recommendations, rows 3 and 4 remain
			// inactive.
			for (int i = 0; i < table.transform.childCount; i++) {
				table.transform.GetChild(i).gameObject.SetActive (false);
			}
			int maxCount = 0;
			if(byMsgType == 110)
			{
				maxCount = FriendManage.friendArr_BYGameFriend.Count;
			}
			else
			{
				maxCount = UI_Friend_SceondInfoUI.recommenlist.Count;
				// A recommended list moves the tab highlight to the second background. Type 110
				// leaves the highlight as it is; OnClick sets it before calling with 110.
				spr_btn_Friend_Bg01.gameObject.SetActive (false);
				spr_btn_Friend_Bg02.gameObject.SetActive (true);
			}
			lab_NoFriend.gameObject.SetActive(maxCount<=0);
			for (int i = 0; i < maxCount; i++)
			{
				string friendName =string.Empty;
				string headurl = string.Empty;
				int lv = 1;
				if(byMsgType == 110)
				{
					BYGameFriend bygamefriend =  FriendManage.friendArr_BYGameFriend[i];
					friendName = bygamefriend.nickName;
					headurl =  bygamefriend.headIconUrl;
					lv = bygamefriend.lv;
				}
				else
				{
					UI_Friend_SceondInfoUI.FriendObj2 friend =  UI_Friend_SceondInfoUI.recommenlist[i];
					friendName =  friend.nickName;
					headurl =  friend.headiconurl;
					lv = friend.lv;
				}
				// Rows are looked up by the name "friend_i" and cloned from item_clone only when
				// missing, so repeated refreshes reuse the same objects. Row i sits at y = -68*i,
				// so row 2 is at -136.
				Transform item = table.transform.FindChild("friend_"+i);
				if(item == null){
					item = Sdk.Tools.Instantiate(item_clone, table.transform, Vector3.zero, Vector3.one).transform;
				}
				item.gameObject.SetActive(true);
				item.name = "friend_"+i;
				item.parent = table.transform;
				item.localPosition = new Vector3(0,-spaceH*i,0);
				item.localScale = Vector3.one;
				
				GameObject btnR = item.FindChild("btn_enter").gameObject;

				UITexture friendTex = item.FindChild("head_sprBg/head_tex").GetComponent<UITexture> ();
				FriendManage.DownloadFriendHead(headurl, null, friendTex, null, true);

				UILabel lab_friendName = item.FindChild("name_lab").GetComponent<UILabel>();
				lab_friendName.text = friendName ;
				GameTools.SetLabText_LimitW(lab_friendName,164,148);

				UILabel lab_lvnum = item.FindChild("Lv_spr/lv_lab").GetComponent<UILabel>();
				lab_lvnum.text = lv.ToString();

				
				// The separator line is hidden on the last row only.
				item.FindChild("lab_line").gameObject.SetActive(i != maxCount - 1);


				// OnClick matches the clicked object against this list to spot a row's enter
				// button.
				btnRArr.Add(btnR);
				AddClick(btnR);
			}
			
			
		}

	
		protected override void OnClick (GameObject go)		{
			if(go == rank_anim_btn.gameObject || go == rank_anim_btn2.gameObject)
			{
				// Either large button restarts AQ_Move forward from time 0.
				anim_main_state.time = 0; anim_main["AQ_Move"].speed = 1; anim_main.Play();
			}
			else if(go == rank_anim_btn_small.gameObject)
			{
				// The first press sends the request and defers the slide until CallBack_Send runs.
				// Every later press plays the reverse slide at once.
				if(SendGetFriendList_state<0)
				{
					SendGetFriendList_state = 0;
					UI_Friend.SendMsg_GetFriendList(1,1);
				}
				else
				{
					anim_main_state.time = anim_main["AQ_Move"].clip.length; anim_main["AQ_Move"].speed = -1; anim_main.Play();
				}
			}
			else if(go == btn_Friend02.gameObject)
			{
				spr_btn_Friend_Bg01.gameObject.SetActive(true);
				spr_btn_Friend_Bg02.gameObject.SetActive(false);
				RefreshFriendList(110);
			}
			else if(go == btn_Recommend01.gameObject)
			{
				// The player id is parsed to an int, and int.Parse throws if g_pid is not numeric.
				// The recommended rows are filled later, when the reply reaches CallBack_Send with
				// a type other than 110.
				UI_Friend_SceondInfoUI.SendMsg_Recommen(int.Parse(BY_GlobalData.g_pid));
			}
			else
			{	
				for (int i= 0; i<btnRArr.Count; i++) {
					if(go == btnRArr[i])
					{
						// Every row's enter button shows the same inside message, whichever row
						// was clicked.
						InsideMsgUtil.SendInsideMsg("-206",TextLib.GetText("alert_161"));
						return;
					}
				}
			}
		}
		
		private void Play_anim_main_big () {
			UI_ModeSelect.self.Play_anim_main (0);
		}
		
		public void PlayMoveAnim()
		{
			anim_main_state.time = 0.4f; anim_main["Small"].speed = 1; anim_main.Play();
		}
	}
}
