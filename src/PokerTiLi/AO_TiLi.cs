/*
 * Keeps the energy label in step with AO_Param and restores energy over time. StartTiLiTime resets
 * tiliTime to the server time and starts a one-second repeating tick. Each tick calls
 * AO_Param.ChangeTiLi with tiliResstorePoint once for every whole restore period that has passed.
 * It advances tiliTime by one period per step, so leftover time carries into the next tick. The
 * tick cancels itself at the cap or when the period is not positive.
 */
using UnityEngine;
using Happy_BuYu.GlobalVO;

namespace PokerTiLi
{
    /// <summary>
    /// AdvanceOn energy (体力) counter: shows AO_Param.tiliValueCur and, below the cap, gives back
    /// tiliResstorePoint every tiliRestoreTime milliseconds counted from AO_Param.tiliTime.
    /// </summary>
    public class AO_TiLi : MonoBehaviour
    {
        private const string TAG = "AO_TiLi ";

        public static AO_TiLi self;

        private UILabel lab_TiLi;

        void Awake()
        {
            self = this;
            lab_TiLi = transform.FindChild("lab_TiLi").GetComponent<UILabel>();
        }

        void OnDestroy()
        {
            if (self == this)
            {
                self = null;
            }
        }

        /// <summary>
        /// Restarts the recovery clock from now and ticks it every second.
        /// </summary>
        public void StartTiLiTime()
        {
            AO_Param.tiliTime = BY_GlobalData.GetServerTime();
            CancelInvoke("UpdateTiLiTime");
            InvokeRepeating("UpdateTiLiTime", 1.0f, 1.0f);
            SetTiLiUILabel();
        }

        public void SetTiLiUILabel()
        {
            if (lab_TiLi != null)
            {
                lab_TiLi.text = AO_Param.tiliValueCur + "/" + AO_Param.tiliLimitMax;
            }
        }

        private void UpdateTiLiTime()
        {
            if (AO_Param.tiliValueCur >= AO_Param.tiliLimitMax || AO_Param.tiliRestoreTime <= 0)
            {
                CancelInvoke("UpdateTiLiTime");
                return;
            }
            long now = BY_GlobalData.GetServerTime();
            // With tiliRestoreTime 60000 and 150000 ms elapsed, two steps run: tiliTime moves
            // ahead 120000 and 30000 ms carry toward the next point. The loop also stops early
            // once the cap is reached.
            while (now - AO_Param.tiliTime >= AO_Param.tiliRestoreTime && AO_Param.tiliValueCur < AO_Param.tiliLimitMax)
            {
                AO_Param.tiliTime += AO_Param.tiliRestoreTime;
                AO_Param.ChangeTiLi(AO_Param.tiliResstorePoint, true);
            }
        }
    }
}
