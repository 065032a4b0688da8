/*
 * Shows the level-failed screen over the miner game and sends the player back to the level map.
 * ShowUI does nothing if the screen is already active; otherwise it activates the screen and
 * UI_GoldenMiner's second panel through a zero-delay Invoke. Both buttons hide UI 169, this screen
 * and that panel, then refresh the map. OK shows the exit button, while restart hides it and
 * reopens UI 193, the id the entry alert uses to close itself.
 */
using UnityEngine;

namespace Happy_BuYu.Miner
{
	public class UI_MinerFail : MonoBehaviour
	{
		private const string TAG = "AO_FailUI ";
		public static UI_MinerFail self;
		GameObject btn_ok;
		GameObject btn_restart;
		UISprite tzsb;
		UILabel lab_ok_libpub;
		UILabel lab_restart_libpub;

		public static void ShowUI ()
		{
			// Depends on self being set in Awake. The guard keeps a second call from queuing
			// another activation.
			if (self.gameObject.activeSelf) {
				return;
			}
			self.Invoke ("ActiveGameObject", 0.0f);
		}
		
		void Awake ()
		{
			self = this;
			btn_ok = transform.FindChild ("UI_btn_ok").gameObject;
			btn_restart = transform.FindChild ("UI_btn_Restart").gameObject;
			tzsb = transform.FindChild ("tzsb").GetComponent<UISprite> ();
			PicLib.SetUISpriteByNum (tzsb, "by_cgsb", true, 0, 0);
			lab_ok_libpub = transform.FindChild ("UI_btn_ok/lab_ok_libpub").GetComponent<UILabel> ();
			lab_restart_libpub = transform.FindChild ("UI_btn_Restart/lab_restart_libpub").GetComponent<UILabel> ();
			lab_ok_libpub.text = TextLib.GetText ("alert_001");
			lab_restart_libpub.text = TextLib.GetText ("button_text_022");

			// Both buttons report back to OnClick through BY_MinerTools.AddClick.
			BY_MinerTools.AddClick (btn_ok, OnClick);
			BY_MinerTools.AddClick (btn_restart, OnClick);
		}

		private void OnClick (GameObject go)
		{
			if (go == btn_ok) {
				//关闭界面
				GlobalVO.UIManager.HideUI ("169");
				gameObject.SetActive (false);
				UI_GoldenMiner.self.panel_Second.gameObject.SetActive (false);
				UI_MinerMap.self.exitCopymapBtn.gameObject.SetActive (true);
				UI_MinerMap.self.SetOtherInterface ();
				UI_MinerMap.self.PlayCurPointCTAni ();
				UI_MinerMap.self.gameObject.SetActive (true);
			} else if (go == btn_restart) {              
				//界面切换
				GlobalVO.UIManager.HideUI ("169");
				gameObject.SetActive (false);
				UI_GoldenMiner.self.panel_Second.gameObject.SetActive (false);
				UI_MinerMap.self.exitCopymapBtn.gameObject.SetActive (false);
				UI_MinerMap.self.SetOtherInterface ();
				UI_MinerMap.self.PlayCurPointCTAni ();
				UI_MinerMap.self.gameObject.SetActive (true);
				GlobalVO.UIManager.OpenUI ("193", null, 0f, 0f);
			}
		}

		private void ActiveGameObject ()
		{
			gameObject.SetActive (true);
			UI_GoldenMiner.self.panel_Second.gameObject.SetActive (true);
		}
		
	}
}
