/*
 * A panel with three buttons that starts hidden and is shown only to players whose VIP level is
 * below 7. Awake hides it and may load two sprites from the library. ShowPanel leaves only the VIP
 * button visible, then decides whether to show the panel. OnClick matches the clicked object
 * against each button and opens the charge screen, UI 206 or the VIP panel, playing the same
 * button sound each time.
 */
using UnityEngine;
using PokerCommon.Util;
using Happy_BuYu.Game;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using PokerCommon.Music;

namespace Happy_BuYu.Game
{
    /// <summary>
	/// 金币提示
	/// </summary>
    public class BY_InfullTipsPanel : BY_BasePanel
    {
        public UIButton coin_btn;
        public UIButton btn_assistant;
        public UIButton vip_btn;

        public UISprite spr_gaingold_libpic;
        public UISprite spr_vip_libpic;

        public override void Awake()
        {
            base.Awake();

            // The panel stays hidden from creation until ShowPanel turns it on.
            base.gameObject.SetActive(false);
            LabReadMoreFormLib();
        }

        public void ShowPanel()
        {

            this.coin_btn.gameObject.SetActive(false);
            this.btn_assistant.gameObject.SetActive(false);
            this.vip_btn.gameObject.SetActive(true);

            // GDUtil.myPlay must be a BY_GamePlayerNode here, since its level is read without a
            // null check.
            BY_GamePlayerNode player = GDUtil.myPlay as BY_GamePlayerNode;

            // Level 7 or higher keeps the panel hidden; level 6, for example, shows it.
            if (player.m_iVipLev >= 7)
            {
                this.gameObject.SetActive(false);
            }
            else
                this.gameObject.SetActive(true);

        }

        public void HidePanel()
        {
            this.gameObject.SetActive(false);
        }

        protected override void OnClick(GameObject go)
        {
            BY_GamePlayerNode player = GDUtil.myPlay as BY_GamePlayerNode;

            if (go == coin_btn.gameObject)
            {
                UI_PayWait.ShowMoneyCharge(null);

                MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);

            }
            else if (go == btn_assistant.gameObject)
            {
                UIManager.OpenUI("206", null, 0f, 0f);
                MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            }
            else if (go == vip_btn.gameObject)
            {
                BY_OperationPanel.instance.ShowVipPanel();
                MusicManage.PlayMusicByNum("by_lobby_btn_1", -1);
            }

        }

        /// <summary>
        /// 读取库中所有图片
        /// </summary>
        void LabReadMoreFormLib()
        {
            // The sprites are replaced only when isReadFromLib is true; otherwise the sprites
            // already set stay in place.
            if (!isReadFromLib)
                return;
            GameTools.SetPicUISprite(this.spr_gaingold_libpic, "by_fight_freedom_btn_getcoins", true);
            GameTools.SetPicUISprite(this.spr_vip_libpic, "by_fight_freedom_btn_VipInfo", true);
        }
    }
}
