/*
 * Presents the briefing panel for the selected map level: level number, earned stars, target fish
 * with their counts, and the pass limit. ShowUI marks the map state as the entry alert and fills
 * everything from UI_MinerMap.self.levelManage.curLevel, then requests the friend ranking for that
 * level. Closing returns the map to its normal state and shows the exit button, while starting
 * opens UI 194 and hides this panel's id 193. Hiding the panel also hides UI 207.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;
using PokerCommon.Music;

namespace Happy_BuYu.Miner
{
	public class UI_MinerEntryAlert : BY_BasePanel
	{
		private const string TAG = "AO_FailUI ";
		public static UI_MinerEntryAlert self;
		public UIButton btn_close;
		public UIButton btn_start;
		/// <summary>
		/// 关卡数
		/// </summary>
		public UILabel lab_title_num;
		/// <summary>
		/// 过关时间
		/// </summary>
		public UILabel lb_CompletionTime;
		/// <summary>
		/// 关卡要求几颗星
		/// </summary>
		GameObject[] go_starArr;
		/// <summary>
		/// 关卡要求xx/xx捕获
		/// </summary>
		public UILabel lb_LevelText;
		
		public UILabel lab_StartPassThrough;

		public GameObject[] go_TargetFish;
		
		public UIPanel panel_Ani;
		
		public override void ShowUI (object objEx)
		{
			base.ShowUI (objEx);
			UI_MinerMap.self.curMapState = UI_MinerMap.MapState.MAPSTATE_ENTRYALERT;
			ActiveGameObject ();
			MusicManage.PlayMusicByNum ("goldui", -1);
		}
		
		public override void Awake ()
		{
			self = this;
			base.Awake ();
			// Both arrays have exactly three slots, found by name under panel_Ani, so at most
			// three stars and three target fish are ever shown.
			go_starArr = new GameObject[3];
			go_TargetFish = new GameObject[3];
			for (int i = 0; i < 3; i++) {
				go_starArr [i] = panel_Ani.transform.FindChild ("spr_star0" + (i + 1) + "/spr").gameObject;
				go_TargetFish [i] = panel_Ani.transform.FindChild ("spr_target/spr_TargetFish" + (i + 1)).gameObject;
			}
			lb_LevelText.text = TextLib.GetText ("alert_392", "        ");
			lab_StartPassThrough.text = TextLib.GetText ("button_text_021");
		}

		public override void HideUI ()
		{
			base.HideUI ();
			UIManager.HideUI ("207");
		}
		
		public override void DestroyUI ()
		{
			base.DestroyUI ();
			self = null;
		}

		protected override void OnClick (GameObject go)
		{
			if (go == btn_close.gameObject) {
				GlobalVO.UIManager.HideUI ("193");
				UI_MinerMap.self.exitCopymapBtn.gameObject.SetActive (true);
				UI_MinerMap.self.curMapState = UI_MinerMap.MapState.MAPSTATE_MAP;
			} else if (go == btn_start.gameObject) {
				GlobalVO.UIManager.OpenUI ("194", null, 0f, 0f);
				GlobalVO.UIManager.HideUI ("193");
				return;
			}
		}
		
		private void ActiveGameObject ()
		{
			//第X关
			lab_title_num.text = UI_MinerMap.self.levelManage.curLevel.levelNum.ToString ();
			// The blank argument widens with the number of digits in the level number. At 1000 and
			// above the previous text is kept.
			if (UI_MinerMap.self.levelManage.curLevel.levelNum < 10) {
				lb_LevelText.text = TextLib.GetText ("alert_392", "        ");
			} else if (UI_MinerMap.self.levelManage.curLevel.levelNum < 100) {
				lb_LevelText.text = TextLib.GetText ("alert_392", "            ");
			}else if (UI_MinerMap.self.levelManage.curLevel.levelNum < 1000) {
				lb_LevelText.text = TextLib.GetText ("alert_392", "                 ");
			}

		
			for (int i = 0; i < go_starArr.Length; i++) {
				// Stars light only for a passed level and only up to its earned count. For
				// example, a level passed with 2 stars lights slots 0 and 1 and hides slot 2.
				if (UI_MinerMap.self.levelManage.curLevel.mIsPass > 0 && i < UI_MinerMap.self.levelManage.curLevel.mLevelPassStar) {
					go_starArr [i].SetActive (true);
				} else {
					go_starArr [i].SetActive (false);
				}
			}
			//过关条件，xx/xx条目标鱼，xx/xx捕获
			for (int i = 0; i < go_TargetFish.Length; i++) {
				// Each targetFishArr entry is [fish type, count]. Visible slots are centred with
				// 110 spacing, x = -55 * (n - 1) + 110 * i, so two targets sit at -55 and 55 and
				// three sit at -110, 0 and 110.
				if (i < UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length) {
					Vector3 pos = go_TargetFish [i].transform.localPosition;
					pos.x = -55 * (UI_MinerMap.self.levelManage.curLevel.targetFishArr.Length - 1) + i * 110 ;
					go_TargetFish[i].transform.localPosition = pos;

					UILabel lb_Count = go_TargetFish [i].transform.FindChild ("lb_Count").GetComponent<UILabel> ();
					UISprite spr_Icon = go_TargetFish [i].transform.FindChild ("spr_Icon").GetComponent<UISprite> ();
					lb_Count.text = UI_MinerMap.self.levelManage.curLevel.targetFishArr [i] [1].ToString ();
					PicLib.SetUISpriteByNum (spr_Icon, BY_FishProfiles.GetFishHeadCodeByFishType (UI_MinerMap.self.levelManage.curLevel.targetFishArr [i] [0]), true, 0, 0);
					// The icon scale becomes (0.5, 0.5, 1).
					pos = Vector3.one;
					pos.x = pos.y = 0.5f;
					spr_Icon.transform.localScale = pos;
					go_TargetFish [i].SetActive (true);
				} else {

					go_TargetFish [i].gameObject.SetActive (false);
				}
			}
		
			// passLimitTypeArr is [limit type, value]. Any type other than 1 or 2 leaves the label
			// unchanged.
			if (UI_MinerMap.self.levelManage.curLevel.passLimitTypeArr [0] == 1) {
				lb_CompletionTime.text = TextLib.GetText ("alert_334", UI_MinerMap.self.levelManage.curLevel.passLimitTypeArr [1]);
			} else if (UI_MinerMap.self.levelManage.curLevel.passLimitTypeArr [0] == 2) {
				lb_CompletionTime.text = TextLib.GetText ("alert_335", UI_MinerMap.self.levelManage.curLevel.passLimitTypeArr [1]);
			}
			
			gameObject.SetActive (true);
			// The ranking request is sent each time the panel is filled, after it has been
			// activated.
			BY_MinerNetSender.SendGetMinerRoundFriendRank (UI_MinerMap.self.levelManage.curLevel.levelNum);
		}
		
		private void LabReadMoreFormLib ()
		{
			if (!isReadFromLib)
				return;
		}
	}
}
