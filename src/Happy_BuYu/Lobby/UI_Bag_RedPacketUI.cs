/*
 * Shows the red-packet panel from the bag. ShowUI fills the title, the award text built from
 * BY_GlobalData.clubMoney, a countdown and an icon, then activates the object. The enter button
 * opens UI "175", hides UI "113" and closes this panel; close only hides it.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
namespace Happy_BuYu.Lobby
{
    public class UI_Bag_RedPacketUI : BY_BasePanel
    {
        public static UI_Bag_RedPacketUI self;
        public UIButton BtnPresent;
        public UIButton close_btn;
        public UIButton btn_enter;
        public UILabel lab_title;
        public UILabel lab_award;
        public UILabel lab_time;
        public UILabel lab_info;
        public UISprite spr_font_enter;
        public UISprite select_prop_spr;
        public override void Awake()
        {
            self = this;
            base.Awake ();
        }
        public override void HideUI()
        {
            base.HideUI();
            gameObject.SetActive(false);
        }
        public override void DestroyUI()
        {
            base.DestroyUI();
            // Cleared so the static handle does not point at a destroyed panel.
            self = null;
        }
        public override void ShowUI(object objEx)
        {
            base.ShowUI(objEx);

            Sdk.Tools.SetUICloseBtnBoxCollider(close_btn);
            lab_title.text = TextLib.GetText("alert_370");
            lab_award.text = TextLib.GetText("alert_368", BY_GlobalData.clubMoney);
            // The end time comes from the server's current date passed with 2 to
            // GetTime_DayOfNextWeekZeroPoint; the label shows that time minus the current server
            // time.
            long userEndTime = Sdk.Tools.GetTime_DayOfNextWeekZeroPoint(BY_GlobalData.GetServerDateTime(), 2);
            // The bracketed hex prefix is an NGUI color tag applied to the whole countdown text.
            lab_time.text = "[fb8d1a]" + TextLib.GetText("alert_369", Sdk.Tools.getTimeStr3(userEndTime - BY_GlobalData.GetServerTime(), 2));
            lab_info.text = TextLib.GetText("alert_367");
            PicLib.SetUISpriteByNum(select_prop_spr, "by_jlhb_hb", false, 0, 0);
            LabReadMoreFormLib();
            gameObject.SetActive(true);
        }

        protected override void OnClick(GameObject go)
        {
            CPrint.printString("click" + go.name);
            if (go == btn_enter.gameObject)
            {
                UIManager.OpenUI("175", null, 0f, 0f);
                UIManager.HideUI("113");
                HideUI();
            }
            else if (go == close_btn.gameObject)
            {
                HideUI();
            }
        }

        void LabReadMoreFormLib()
        {
            // Skips the sprite swap unless the base panel's isReadFromLib flag is set.
            if (isReadFromLib == false)
                return;
            GameTools.SetPicUISprite(spr_font_enter, "by_jlhb_jr", true);
        }
    }
}
