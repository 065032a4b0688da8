/*
 * Shows the diamonds won from the MatchResult passed to ShowUI and closes through UIManager when
 * confirm is clicked. The static self points to the live panel from Awake until DestroyUI.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Result of the local player's match round (1103): the diamonds won; confirm closes it.
    /// </summary>
    public class UI_MatchResultPanel : BY_BasePanel
    {
        private const string TAG = "UI_MatchResultPanel ";

        public static UI_MatchResultPanel self = null;

        public UIButton confirm_btn;
        public UILabel lab_gem;

        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);
            MatchResult result = objEx as MatchResult;
            if (lab_gem != null)
            {
                // A null argument, or one that is not a MatchResult, shows 0.
                lab_gem.text = result != null ? result.sGemAwardNum.ToString() : "0";
            }
            PlayUIOpenVClose(UIOpenClose.eOpen);
        }

        public override void HideUI()
        {
            base.HideUI();
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            self = null;
        }

        protected override void OnClick(GameObject go)
        {
            if (confirm_btn != null && go == confirm_btn.gameObject)
            {
                // Num identifies this panel to UIManager, which does the hiding.
                UIManager.HideUI(Num);
            }
        }
    }
}
