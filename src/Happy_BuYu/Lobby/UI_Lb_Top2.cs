/*
 * Shows the player's user id and gun bet value in a small popup that the lobby top bar opens and
 * closes. Awake sets the static self field and DestroyUI clears it, and UI_Lb_Top reads it to
 * choose between opening and hiding the popup. A click on the box sprite hands the toggle back to
 * UI_Lb_Top. Each ShowUI refreshes both labels and can swap their captions for text-library
 * strings.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
namespace Happy_BuYu.Lobby
{
    public class UI_Lb_Top2 : BY_BasePanel
    {
        private const string TAG = "UI_Lb_Top2 ";

        public static UI_Lb_Top2 self;

        public UILabel lab_User;
        public UILabel lab_Pao;

        public UISprite spr_Box;


        public UILabel lab_pao_libtext;
        public UILabel lab_user_libtext;

        public override void Awake()
        {
            // UI_Lb_Top.OpenOrCloseLb_Top2UI tests this field and whether its object is active to
            // decide between opening and hiding.
            self = this;
            base.Awake();
        }


        protected override void OnClick(GameObject go)
        {
            Debug.Log("UI_Lb_Top2 OnClick() go = " + go.name);

            // Clicks are ignored while the island panel disallows them or while
            // UIManager.isAllowClickOpenUI is true.
            if (BY_LbIslandPanel.isAllowOnClick() == false || UIManager.isAllowClickOpenUI == true)
            {
                return;
            }

            if (go == this.spr_Box.gameObject)
            {
                UI_Lb_Top.self.OpenOrCloseLb_Top2UI();
            }
        }

        public override void HideUI()
        {
            base.HideUI();
        }
        public override void DestroyUI()
        {
            base.DestroyUI();
            // Clearing self makes the next toggle from the top bar open the popup again.
            self = null;

        }
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);

            //myId
            lab_User.text = BY_GlobalData.m_iUserId.ToString();

            BY_LbPlayerNode playerNode = GDUtil.myPlay as BY_LbPlayerNode;
            // Requires GDUtil.myPlay to be a BY_LbPlayerNode, because the as-cast would otherwise
            // give null and this line would throw.
            lab_Pao.text = playerNode.m_iGunBetValue.ToString();


            LabReadMoreFormLib();
        }

        void LabReadMoreFormLib()
        {
            // Captions are replaced only when the inherited isReadFromLib flag is set; otherwise
            // the prefab's own text stays.
            if (!isReadFromLib)
                return;

            lab_pao_libtext.text = TextLib.GetText("alert_156");
            lab_user_libtext.text = TextLib.GetText("alert_155");
        }
    }

}
