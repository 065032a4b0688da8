using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Lobby tips bar ("-206"): a short message that shows for a while and then hides. The fish
    /// scene and the adventure mode reuse it.
    /// </summary>
    public class BY_LbTipsPanel : BY_BasePanel
    {
        private const string TAG = "BY_LbTipsPanel ";

        public static BY_LbTipsPanel self;

        /// <summary> Seconds a tip stays </summary>
        private const float TIPS_SHOW_TIME = 2f;

        public UISprite spr_tipsBg;
        public UILabel lab_tips;

        public override void Awake()
        {
            self = this;
            base.Awake();
            spr_tipsBg.gameObject.SetActive(false);
        }

        public override void DestroyUI()
        {
            base.DestroyUI();
            if (self == this)
            {
                self = null;
            }
        }

        public static void LoadUI()
        {
            UIManager.OpenUI(UI_Id.UIId_Lb_Tips);
        }

        /// <summary>
        /// Shows content; a new tip replaces the one showing and restarts its time.
        /// </summary>
        public void DisplayMainTips(string content)
        {
            CPrint.printString(TAG + "DisplayMainTips() content=" + content);
            gameObject.SetActive(true);
            lab_tips.text = content;
            spr_tipsBg.gameObject.SetActive(true);
            CancelInvoke("HideTips");
            Invoke("HideTips", TIPS_SHOW_TIME);
        }

        void HideTips()
        {
            spr_tipsBg.gameObject.SetActive(false);
        }
    }
}
