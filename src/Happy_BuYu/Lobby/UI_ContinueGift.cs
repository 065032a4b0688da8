/*
 * Shows the consecutive-login reward popup. ShowUI layers the child panels above the popup's own
 * depth, reads the login day from the player node and lays out three day cards. The current day's
 * card is clickable with effects, later days are locked, and earlier days are marked as received.
 * The three reward slots of each card are filled in order from
 * BY_OperationProfiles.m_lisFirstPackageAttri. Claiming happens on a click or automatically after
 * 10 seconds. It sends record 33, opens UI "119" with the card's texture and destroys UI "151".
 */
using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;

using Happy_BuYus.Util;

using PokerCommon.Util;

namespace Happy_BuYu.Lobby
{
    public class UI_ContinueGift : BY_BasePanel
    {
        private const string TAG = "UI_ContinueGift ";

        public UISprite spr_1;

        public UISprite spr_2;

        public UISprite spr_3;

        public UIPanel collision;

        public UIPanel eff;

        public UIPanel spr_a;

        public UIPanel spr_b;

        public UIPanel spr_c;

        public UIPanel Title;

        //是否拥有连续登录奖励..
        public static bool isHaveContinueGife;

        GameObject[] sprArr = new GameObject[3];
        UIButton[] btnArr = new UIButton[3];

        UIPanel[] spr_panelArr = new UIPanel[3];

        /// <summary>
        /// One-based login day taken from loginDay. AutoOnClick and OnClick index the arrays with
        /// day - 1, so they expect a value from 1 to 3.
        /// </summary>
        int day = 1;

        public static UI_ContinueGift self = null;
        public override void Awake()
        {
            self = this;
            base.Awake();
        }

        public override void Start()
        {
            base.Start();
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
            LoginGameOpenUI.isForbidClick = true;

            int depth = this.gameObject.GetComponent<UIPanel>().depth;

            // For example, a popup depth of 10 puts the collider at 11 and the title, effect and
            // card panels at 12, so they draw above the collider.
            this.collision.depth = depth + 1;
            this.Title.depth = depth + 2;
            this.eff.depth = depth + 2;
            this.spr_a.depth = depth + 2;
            this.spr_b.depth = depth + 2;
            this.spr_c.depth = depth + 2;

            spr_panelArr[0] = spr_a;
            spr_panelArr[1] = spr_b;
            spr_panelArr[2] = spr_c;
            var myPlay = GDUtil.myPlay as BY_LbPlayerNode;
            this.day = myPlay.loginDay;

            sprArr[0] = this.spr_1.gameObject;
            sprArr[1] = this.spr_2.gameObject;
            sprArr[2] = this.spr_3.gameObject;

            int goodsIndex = 0;
            for (int n = 0; n < sprArr.Length; n++)
            {
                btnArr[n] = sprArr[n].transform.FindChild("ok_btn").GetComponent<UIButton>();
                UISprite btnSpr = btnArr[n].transform.FindChild("font_spr").GetComponent<UISprite>();
                // For example, with day 2 card 0 is shown as received, card 1 is the active one,
                // and card 2 is locked.
                if (n + 1 == day)
                {
                    // Only the current day's button is registered for clicks, so it is the only
                    // one that reaches OnClick.
                    this.AddClick(btnArr[n].gameObject);
                    btnSpr.SetPicUISprite("by_lobby_lhs_btnword1", false);
                    sprArr[n].transform.FindChild("eff_btn").gameObject.SetActive(true);
                    sprArr[n].transform.FindChild("spr_goodsAll").gameObject.SetActive(true);
                    sprArr[n].transform.FindChild("spr_goodsAll/glow").GetComponent<TweenRotation>().enabled = true;
                    sprArr[n].transform.FindChild("spr_goodsAll/spr_goodsAll").GetComponent<Animation>().enabled = true;
                    btnArr[n].transform.FindChild("get_spr_front").gameObject.SetActive(false);
                }
                else if (n + 1 > day)
                {
                    btnSpr.SetPicUISprite("by_lobby_lhs_btnword1", false);
                    sprArr[n].transform.FindChild("spr_goodsAll").gameObject.SetActive(true);
                    sprArr[n].transform.FindChild("spr_goodsAll/spr_goodsAll").GetComponent<Animation>().enabled = false;
                    btnArr[n].transform.FindChild("get_spr_front").gameObject.SetActive(true);
                }
                else
                {
                    btnSpr.SetPicUISprite("by_lobby_lhs_btnword2", false);
                    sprArr[n].transform.FindChild("spr_haveGet").gameObject.SetActive(true);

                }
                btnSpr.MakePixelPerfect();
                // goodsIndex runs from 0 to 8 across the cards, so card n slot i uses entry 3n +
                // i. For example, n = 1 and i = 2 read entry 5 into child "spr_goods_2_3".
                for (int i = 0; i < 3; i++)
                {
                    UISprite goods_spr = sprArr[n].transform.FindChild("spr_goods_" + (n + 1) + "_" + (i + 1) + "/spr_icon").GetComponent<UISprite>();
                    UILabel goods_text = sprArr[n].transform.FindChild("spr_goods_" + (n + 1) + "_" + (i + 1) + "/lab_count").GetComponent<UILabel>();
                    goods_spr.SetGoodsIconUISprite(BY_OperationProfiles.m_lisFirstPackageAttri[goodsIndex].iPropID, false);
                    goods_text.text = BY_OperationProfiles.m_lisFirstPackageAttri[goodsIndex].iPropNum.ToString();
                    goodsIndex++;
                }

            }

            this.gameObject.SetActive(true);
            // After 10 seconds AutoOnClick claims the current day's reward as if its button had
            // been clicked.
            Invoke("AutoOnClick", 10);
        }
        void AutoOnClick()
        {
            OnClick(btnArr[day - 1].gameObject);
        }
        protected override void OnClick(GameObject go)
        {

            // Only the current day's button acts, whether it is pressed by the player or by
            // AutoOnClick.
            if (go == this.btnArr[day - 1].gameObject)
            {
                BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, 33);
                // The UITexture's mainTexture from the current card is passed as the argument when
                // UI "119" is opened.
                UIManager.OpenUI("119", sprArr[day - 1].transform.FindChild("spr_goodsAll/spr_goodsAll").GetComponent<UITexture>().mainTexture);
                UIManager.DestroyUI("151");

            }
        }
    }
}
