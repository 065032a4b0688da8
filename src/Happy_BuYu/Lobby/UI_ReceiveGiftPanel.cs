/*
 * Shows a received-gift popup. ShowUI unpacks a six-element object array into fields for the
 * atlas, icon name, count text, confirm callback, giver name and goods name, fills the sprite and
 * labels from those fields, and activates the panel. Pressing the OK button calls
 * LoginGameOpenUI.OpenSortUI, hides the panel, and then runs the stored callback if one was given.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Util;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 翻译Key(移到此处方便查询)  语言[key<alert_525>]
    /// </summary>
    public class UI_ReceiveGiftPanel : BY_BasePanel
    {
        private const string TAG = "UI_ReceiveGiftPanel ";
        /// <summary>
        /// Set in Awake and cleared in DestroyUI, so it is null before Awake and after destroy.
        /// </summary>
        public static UI_ReceiveGiftPanel self;

        public UIButton ok_btn;
        public UILabel lab_name;
        public UILabel lab_info;
        public UISprite goods_spr;
        public UILabel goods_num_lab;

        private GameObject collision;
        /// <summary>
        /// Runs after the panel is hidden when OK is pressed; when it is null, nothing runs.
        /// </summary>
        private MessageCallBack confirmFun;
        private UIAtlas atlas;
        private string iconName;
        private string countStr;
        private string giveName;
        private string goodsName;

        #region 从Lib读取
        public UISprite spr_ok_libpic;
        public UISprite spr_firstpackage_libpic;
        #endregion

        public UI_ReceiveGiftPanel()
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

            // Looked up and registered for clicks again on every ShowUI call.
            this.collision = transform.FindChild("collision").gameObject;
            this.AddClick(this.collision);
            this.LabReadMoreFormLib();

            // A null argument or an array shorter than six is ignored, and the fields keep what an
            // earlier show stored. A non-array argument, or an element of the wrong type, makes
            // the casts throw InvalidCastException.
            if (objEx != null)
            {
                object[] objArr = (object[])objEx;
                if (objArr.Length >= 6)
                {
                    this.atlas = (UIAtlas)objArr[0];
                    this.iconName = (string)objArr[1];
                    this.countStr = (string)objArr[2];
                    this.confirmFun = (MessageCallBack)objArr[3];
                    this.giveName = (string)objArr[4];
                    this.goodsName = (string)objArr[5];
                }
            }
            // Without a new atlas the sprite keeps its current one, so iconName must exist in that
            // atlas.
            if (this.atlas != null)
            {
                this.goods_spr.atlas = this.atlas;
            }
            GameTools.SetPicUISprite(this.goods_spr, this.iconName, false);
            this.goods_num_lab.text = this.countStr;
            this.lab_name.text = this.goodsName;
            // The giver name is joined to the translated phrase with no separator added in
            // between.
            this.lab_info.text = this.giveName + TextLib.GetText("alert_525");

            this.gameObject.SetActive(true);
        }

        protected override void OnClick(GameObject go)
        {
            if (go == this.ok_btn.gameObject)
            {
                // The panel is hidden before the callback runs, so the callback sees it already
                // inactive.
                LoginGameOpenUI.OpenSortUI();
                this.HideUI();

                if (this.confirmFun != null)
                {
                    this.confirmFun();
                }
            }
        }

        #region 从Lib读取
        private void LabReadMoreFormLib()
        {
            // The OK sprite is swapped only when lib reading is on; otherwise it keeps its own
            // picture.
            if (!isReadFromLib)
                return;

            GameTools.SetPicUISprite(this.spr_ok_libpic, "by_tk_btn_ok", true);
        }
        #endregion
    }
}
