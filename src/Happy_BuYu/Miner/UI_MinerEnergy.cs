/*
 * Shows the miner energy count and, once per second, the time left until the next energy recovery,
 * and asks the server to recover energy when that time runs out. A repeating invoke of
 * UpdateTiLiTime starts in Awake, is restarted by StartTiLiTime when the object is enabled, and is
 * cancelled when it is disabled. The static self points at the most recently awakened instance.
 * All energy values and timing come from BY_GoldenMinerData and the server clock.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using PokerCommon.Music;

namespace Happy_BuYu.Miner
{
	public class UI_MinerEnergy : MonoBehaviour
	{
		private const string TAG = "UI_MinerEnergy";
		public static UI_MinerEnergy self;

		private UILabel lab_TiLi;
		private UILabel lab_waitTime;
		private UILabel lab_alert;
		private string timeZeroStr;
		private string timeWaitStr;

		/// <summary>
		/// Caches the labels and hides the countdown box, the parent of lab_waitTime, until a tick
		/// decides to show it. It then starts the one-second tick at once.
		/// </summary>
		void Awake ()
		{
			self = this;
			gameObject.SetActive (true);
			lab_TiLi = transform.FindChild ("lab_TiLi").GetComponent<UILabel> ();
			lab_waitTime = transform.FindChild ("spr_TiLiInfo/lab_waitTime").GetComponent<UILabel> ();
			lab_waitTime.transform.parent.gameObject.SetActive (false);
			lab_alert = transform.FindChild ("spr_TiLiInfo/lab_alert").GetComponent<UILabel> ();
			CancelInvoke ("UpdateTiLiTime");
			InvokeRepeating ("UpdateTiLiTime", 0.0f, 1.0f);

			timeZeroStr = TextLib.GetText ("alert_136");
			timeWaitStr = TextLib.GetText ("alert_137");
			lab_alert.text = TextLib.GetText ("alert_416");
		}
		
		void Start ()
		{
			
		}
		
		void OnClick (GameObject go)
		{

		}

		/// <summary>
		/// Adds this component only when the object lacks it, so repeated calls never stack
		/// duplicates, then activates the object.
		/// </summary>
		public static void AddAO_TiLiClassToTiliObj (GameObject tiliObj)
		{
			UI_MinerEnergy ui_tiLi = tiliObj.GetComponent<UI_MinerEnergy> ();
			if (ui_tiLi == null) {
				ui_tiLi = tiliObj.AddComponent<UI_MinerEnergy> ();
			}
			tiliObj.gameObject.SetActive (true);
		}

		public void StartTiLiTime ()
		{
			if (lab_TiLi == null) {
				return;
			}
			SetTiLiUILabel ();
			// At or above the cap no countdown is needed, but the label has already been refreshed
			// above.
			if (BY_GoldenMinerData.m_MinerEnergy >= BY_GoldenMinerData.m_MinerMaxEnergyLimit) {
				return;
			}
			CancelInvoke ("UpdateTiLiTime");
			InvokeRepeating ("UpdateTiLiTime", 0.0f, 1.0f);
		}

		public void StopTiLiTime ()
		{
			CancelInvoke ("UpdateTiLiTime");
		}

		void OnEnable ()
		{
			StartTiLiTime ();
		}

		void OnDisable ()
		{
			StopTiLiTime ();
		}

		public void SetTiLiUILabel ()
		{
			if (lab_TiLi != null) {
				lab_TiLi.text = BY_GoldenMinerData.m_MinerEnergy.ToString ();
			}
		}
		//试玩在提前消耗能量要做的事情:
		public void SetBeforehandEnergy ()
		{
			if (lab_TiLi != null) {
				// Only the label changes: it previews the stored energy minus 6, while
				// m_MinerEnergy itself stays as it is.
				lab_TiLi.text = (BY_GoldenMinerData.m_MinerEnergy - 6).ToString ();
			}
		}
		//能量返还时候要做的事情:
		public void SetRestoreEnergy ()
		{
			if (lab_TiLi != null) {
				lab_TiLi.text = (BY_GoldenMinerData.m_MinerEnergy + 6).ToString ();
			}
		}

		public void HideTiLi ()
		{
			gameObject.SetActive (false);
		}

		/// <summary>
		/// 每秒刷新
		/// </summary>
		public void UpdateTiLiTime ()
		{
			// Seconds left = recovery start + recovery interval - server time. For example, 1000 +
			// 300 - 1250 gives 50.
			long sec = BY_GoldenMinerData.m_MinerEnergyStartTime + BY_GoldenMinerData.m_MinerEnergyRecoverTime - BY_GlobalData.GetServerTime ();
			//如果体力是全满的情况，马上结束走出冷却中。
			if (BY_GoldenMinerData.m_MinerEnergy >= BY_GoldenMinerData.m_MinerMaxEnergyLimit) {
				self.HideTiLiCountDownAlert ();
				return;
			}

			// Once the interval has elapsed, the recovery request is sent on each tick while the
			// result stays at or below zero and the map has levels.
			if (sec <= 0) {
				if (UI_MinerMap.self.levelManage.lisLevels.Count > 0) {
					BY_MinerNetSender.SendMinerRecoverEnergy ();
					lab_waitTime.text = timeZeroStr;
					self.ShowTiLiCountDownAlert ();
				}
			} else {
				lab_waitTime.text = Sdk.Tools.FormatStr (timeWaitStr, Sdk.Tools.getTimeStr6 (sec));
				self.ShowTiLiCountDownAlert ();
			}
		}

		public void ShowTiLiCountDownAlert ()
		{
			if (lab_waitTime != null) {
				lab_waitTime.transform.parent.gameObject.SetActive (true);
			}
		}

		public void HideTiLiCountDownAlert ()
		{
			if (lab_waitTime != null) {
				lab_waitTime.transform.parent.gameObject.SetActive (false);
			}
		}
	}

}
