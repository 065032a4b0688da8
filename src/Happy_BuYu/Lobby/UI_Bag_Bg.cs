/*
 * Shows the bag window's backdrop, whose close and add-gold/add-diamond buttons send the player
 * back through UI_Bag and the top lobby bar. LoadUI creates the prefab under MyRoot's anchor_Lb_Bg
 * and keeps its panel one depth below UI_Bag's. Awake wires the buttons and sets the title sprite.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
    public class UI_Bag_Bg : BY_BasePanel
    {
        private const string TAG = "UI_Bag_Bg ";
        public static UI_Bag_Bg self;
        public UIButton close_btn;
        public UILabel lab_moneyNumber;
        public UILabel lab_diamondNumber;
        public UIButton btn_addMoney;
        public UIButton btn_addDiamond;
        public UISprite spr_font;
        public static GameObject go;
        private void Awake()
        {
            self = this;
            Sdk.Tools.SetUIFieldValue(gameObject, this);
            AddClick(close_btn.gameObject);
            AddClick(btn_addMoney.gameObject);
            AddClick(btn_addDiamond.gameObject);
            LabReadMoreFormLib();
        }

        public static void LoadUI()
        {
            // The prefab is instantiated only on the first call; later calls reuse the cached
            // object and just reactivate it.
            if (go == null)
            {
                go = Sdk.Tools.makeInstance("BY/UIPrefab/Bag/UI_Bag_Bg", MyRoot.self.anchor_Lb_Bg, Vector3.zero, Quaternion.identity, Vector3.one);
            }
            go.name = "UI_Bag_Bg";

            if (UI_Bag.self != null)
            {
                // The depth is one below the bag panel's depth, for example 5 gives 4, so NGUI
                // draws the backdrop beneath the bag.
                go.GetComponent<UIPanel>().depth = UI_Bag.self.GetComponent<UIPanel>().depth - 1;
            }
            go.SetActive(true);
        }
        protected override void OnClick(GameObject go)
        {
            CPrint.printString("click" + go.name);
            // Every button closes the bag first; the add buttons then hand off to the top bar's
            // gold or diamond handler.
            if (go == close_btn.gameObject)
            {
                UI_Bag.self.HideUI();
            }
            else if (go == btn_addMoney.gameObject)
            {
                UI_Bag.self.HideUI();
                UI_Lb_Top.self.OnClick_gold();
            }
            else if (go == btn_addDiamond.gameObject)
            {
                UI_Bag.self.HideUI();
                UI_Lb_Top.self.OnClick_diamond();
            }
        }

        void LabReadMoreFormLib()
        {
            if (spr_font == null)
            {
                // While the sprite field is unset, this retries by method name after 0.01 seconds.
                Invoke("LabReadMoreFormLib", 0.01f);
            }
            if (isReadFromLib == false)
                return;
            GameTools.SetPicUISprite(spr_font, "by_bb_bb", true);
        }

    }
}
