/*
 * Shows a dialog for giving a bag item to another player by user ID. ShowUI reads the item ID and
 * UUID stored on the lobby player node (GDUtil.myPlay) and, when the UUID is 0, fills the name,
 * default count and held count. OnClick validates the typed ID, writes the target and count back
 * onto the same node and sends a nickname request, so that node carries the gift data shared with
 * other code.
 */
using UnityEngine;
using Happy_BuYu.UITool;
using PokerCommon.Music;
using Happy_BuYu.GlobalVO;
namespace Happy_BuYu.Lobby
{
    public class UI_Bag_SecondGiveUI : BY_BasePanel
    {
        public static UI_Bag_SecondGiveUI self;
        public UIButton close_btn;
        public UIButton confirm_btn;
        public UISprite goods_spr;
        public UILabel goods_name_lab;
        public UIInput userid_input;
        public UILabel prop_num_lab;
        public UISprite goods_name_di_spr;
        public UILabel lab_confirm;
        private int m_iGoodsID;
        private uint m_iUUID;
        private int m_iConfirmType;
        /// <summary>
        /// Count shown in prop_num_lab; it starts at 1 and is reset by ShowUI.
        /// </summary>
        private int m_iCurPropNum = 1;
        private int m_iPropChangeNum;
        private int m_iMaxPropNum;
        /// <summary>
        /// Default count for stackable items and the value ShowUI writes into prop_num_lab for
        /// them.
        /// </summary>
        private const int m_iMinProp = 10;
        private BY_LbPlayerNode pLBPlayerNode;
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

            Sdk.Tools.SetUICloseBtnBoxCollider(close_btn);
            this.pLBPlayerNode = (PokerCommon.Util.GDUtil.myPlay as BY_LbPlayerNode);
            this.m_iGoodsID = (int)pLBPlayerNode.m_iPresentPropID;
            this.m_iUUID = pLBPlayerNode.m_iPresentUUID;
            // The name, default count and maximum are filled only when the node's UUID is 0;
            // otherwise they keep their earlier values.
            if (m_iUUID == 0)
            {
                PropDescription propDes = BY_PropManage.GetPropDes(this.m_iGoodsID);
                if (propDes != null)
                {
                    this.goods_name_lab.text = propDes.GetPropName();
                    this.goods_name_lab.MakePixelPerfect();
                    // The backdrop width follows the label plus 150, for example a 120-pixel name
                    // gives 270, with the height unchanged.
                    this.goods_name_di_spr.SetDimensions(this.goods_name_lab.width + 150, this.goods_name_di_spr.height);
                }
                // Guns and boxes default to a count of 1; every other type starts at 10.
                if (BY_PropManage.GetPropDes(this.m_iGoodsID).iPropType == PropDescription.PropType.Type_Gun || BY_PropManage.GetPropDes(this.m_iGoodsID).iPropType == PropDescription.PropType.Type_Box)
                {
                    this.prop_num_lab.text = "1";
                    this.m_iCurPropNum = 1;
                }
                else
                {
                    this.prop_num_lab.text = m_iMinProp.ToString();
                    this.m_iCurPropNum = m_iMinProp;
                }
                // Held amount of this item, read from the player node.
                this.m_iMaxPropNum = this.pLBPlayerNode.GetPropNum((int)this.pLBPlayerNode.m_iPresentPropID);
            }
            this.goods_spr.spriteName = UI_Bag.selectIconName;
            this.goods_spr.MakePixelPerfect();
            MusicManage.PlayMusicByNum("by_popup", -1);
            LabReadMoreFormLib();
            base.gameObject.SetActive(true);
        }

        protected override void OnClick(GameObject go)
        {
            if (go == this.close_btn.gameObject)
            {
                this.HideUI();
            }
            else if (go == this.confirm_btn.gameObject)
            {
                if (this.IsNumeric(this.userid_input.value))
                {
                    // The ID is stored on the node before the self-gift check, so it stays set
                    // even when the gift is rejected.
                    this.pLBPlayerNode.m_iPresentUserID = int.Parse(this.userid_input.value);
                    if (this.pLBPlayerNode.m_iPresentUserID == BY_GlobalData.m_iUserId)
                    {
                        BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_008"), string.Empty, null, false, null, m_iMinProp);
                        return;
                    }
                    PropDescription propDes = BY_PropManage.GetPropDes((int)this.pLBPlayerNode.m_iPresentPropID);
                    string empty = string.Empty;
                    if (propDes != null)
                    {
                        empty = propDes.GetPropName();
                    }
                    // The count is taken from the label text, so it is the value ShowUI wrote
                    // there.
                    this.pLBPlayerNode.m_iPresentPropNum = int.Parse(this.prop_num_lab.text);
                    BY_LbHttpMsgReq.SendGetNickNameReq(pLBPlayerNode.m_iPresentUserID);

                    // Leaves by deactivating and setting the status directly instead of calling
                    // HideUI, so base.HideUI does not run on this path.
                    this.gameObject.SetActive(false);
                    this.m_status = PanelStatus.ALREADY_LEAVE_SCREEN;

                }
                else
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_009"), string.Empty, null, false, null, m_iMinProp);
                }
            }
        }

        /// <summary>
        /// int.Parse throws on null, non-digit text and values beyond int range, so each of these
        /// returns false; for example "123" gives true, while "12a" and "99999999999" give false.
        /// </summary>
        private bool IsNumeric(string number)
        {
            try
            {
                int.Parse(number);
                return true;
            }
            catch
            {
                return false;
            }
        }
        void LabReadMoreFormLib()
        {
            // The placeholder and button text are replaced only when isReadFromLib is set.
            if (isReadFromLib == false)
                return;
            userid_input.label.text=TextLib.GetText("alert_441");
            lab_confirm.text = TextLib.GetText("button_text_020");
        }
    }
}
