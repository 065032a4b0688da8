/*
 * Plays a gift-box opening effect. ShowUI optionally sets the box texture, finds and hides the
 * BY_lihe_eff child, activates the panel, and schedules PlayOpenFirstPackageEff 0.1 s later. That
 * method shows the effect, schedules a log record at 1.8 s and hiding of the effect at 5 s, opens
 * UI "120", and sends several game records along the way.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYus.Util;

namespace Happy_BuYu.Lobby
{
    public class UI_SailPlayEffectPanel : BY_BasePanel
    {
        private const string TAG = "UI_SailPlayEffectPanel ";
        public static UI_SailPlayEffectPanel self;

        public const string LB_OPEN_BOX_FINAL = "lbOpenBoxFinal";

        public GameObject BY_lihe_eff;//开礼盒特效父级
        public UITexture lihe;
        public UI_SailPlayEffectPanel()
        {
        }
        public override void Awake()
        {
            self = this;
            base.Awake();
        }
        public override void HideUI()
        {
            base.HideUI();
            this.gameObject.SetActive(false);
        }
        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            // When an argument is given it must be a Texture, or the cast throws.
            if (null != objEx)
            {
                lihe.mainTexture = (Texture)objEx;
            }
            // Searches all descendants, inactive ones included, so the effect object is found even
            // while hidden. If several share the name, the last one in traversal order is kept.
            Transform[] arrChild = this.gameObject.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < arrChild.Length; ++i)
            {
                Transform child = arrChild[i];
                if (child.name == "BY_lihe_eff")
                {
                    this.BY_lihe_eff = child.gameObject;
                    this.BY_lihe_eff.SetActive(false);
                }
            }
            this.gameObject.SetActive(true);

            this.Invoke("PlayOpenFirstPackageEff", 0.1f);
        }

        /// <summary>
        /// 打开起航礼包
        /// </summary>
        public void PlayOpenFirstPackageEff()
        {
            // The effect and its timers are set up before UI "120" is opened.
            this.PlayOpenFirstPackageEffDelay();

            GlobalVO.UIManager.OpenUI("120", null);

            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, (int)enumLog.Congratulations_ShowFirstPackage_200);
        }

        public void PlayOpenFirstPackageEffDelay()
        {
            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, (int)enumLog.BoxOpened_Final_200);
            this.BY_lihe_eff.SetActive(true);//播放开启礼盒背后特效
            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, (int)enumLog.BoxOpened_BoxEffectStart_200);
            // Cancelling before each Invoke means a repeated call restarts the 1.8 s and 5 s
            // timers instead of stacking them.
            this.CancelInvoke("PlayOpenFirstPackageFinal");
            this.Invoke("PlayOpenFirstPackageFinal", 1.8f);//播放开礼盒时间到
            this.CancelInvoke("HideFirstPackage");
            this.Invoke("HideFirstPackage", 5f);
            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, (int)enumLog.BoxOpened_HideTime_200);
        }

        private void PlayOpenFirstPackageFinal()
        {
            BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, (int)enumLog.BoxOpened_ReceiveInvoke_200);
        }

        private void HideFirstPackage()
        {
            // Relies on BY_lihe_eff having been found in ShowUI.
            this.BY_lihe_eff.SetActive(false);
        }
    }
}
