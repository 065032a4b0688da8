/*
 * Drives the month-card panel, which offers buying, renewing or claiming a monthly card. ShowUI
 * reads the player's top-up amount and remaining card days from the lobby or in-game player node,
 * fills localized labels and sprites, and then calls Init. Init chooses which buttons and which
 * bottom tip to show. OnClick sends buy and renew clicks to the coupon exchange, credits the
 * configured card props on a claim, and destroys the panel under key "130". A static openTime
 * counter makes the claim button appear only on the showing where the counter reads 1.
 */
namespace Happy_BuYu.Lobby {
    using Happy_BuYu.Game;
    using Happy_BuYu.GlobalVO;
    using Happy_BuYu.UITool;
    using PokerCommon.Util;
    using Sdk;
    using UnityEngine;

    internal class UI_MonthCard : BY_BasePanel {
        public UIButton btn_buy;
        public UIButton btn_close;
        public UIButton btn_gain;
        public UIButton btn_JXbuy;
        /// <summary>
        /// Set in Awake and cleared in DestroyUI, so other code can check whether a panel instance
        /// is live.
        /// </summary>
        public static UI_MonthCard self;
        public UILabel Spr_vipFont_libtext;
        public UISprite Spr_1_pic;
        public UISprite Spr_2_pic;
        public UISprite spr_bi_1_libpic;
        public UISprite spr_bi_2_libpic;
        public UISprite spr_title_libpic;
        private static int m_iAwardTypeNum = 4;
        public UILabel lab_1_libtext;
        public UILabel lab_2_libtext;
        public UILabel lab_3_libtext;
        public UILabel lab_4_libtext;
        public UILabel lab_5_libtext;
        public UILabel lab_6_libtext;
        public UILabel lab_day;
        public UILabel lab_buy_word;
        public UILabel lab_gain_word;
        public UILabel lab_JXbuy_word;
        public UILabel lab_redalert_libtext;
        private GameObject tf_bottomVip;
        private GameObject tf_bottom02;
        private GameObject tf_BI_1;
        private GameObject tf_BI_2;
        private GameObject tf_TF_Bfont;
        private const string TAG = "UI_MonthCard ";
        /// <summary>
        /// Four rows of {prop id, count}, all starting at -1. A claim fills them and passes them to
        /// the UI opened afterwards; rows the claim does not fill stay at -1.
        /// </summary>
        private int[][] idArr = new int[][] { new int[2] {-1, -1}, new int[2] {-1, -1}, new int[2] {-1, -1}, new int[2] {-1, -1} };
        private bool isAtLobby;
        private BY_LbPlayerNode lobbyPlayerNode;
        private BY_GamePlayerNode gamePlayerNode;
        /// <summary>
        /// Incremented by every ShowUI and read by Init, where only the value 1 allows the claim
        /// button.
        /// </summary>
        public static int openTime;

        public override void Awake() {
            self = this;
            base.Awake();
        }

        private void Close() {
            UIManager.DestroyUI("130");
        }

        public override void DestroyUI() {
            base.DestroyUI();
            self = null;
        }

        public override void HideUI() {
            base.HideUI();
            // Deactivating the object here is undone in ShowUI, which reactivates it before Init
            // runs.
            base.gameObject.SetActive(false);
        }

        /// <summary>
        /// Split on remaining days. A positive count shows the day label and the claim or renew
        /// button, and hides the VIP tip. Zero or negative shows the buy button and the VIP tip.
        /// </summary>
        private void Init(int iInfullNum, int iMonthCardRemainDays) {
            if (iMonthCardRemainDays > 0) {
                this.lab_day.text = iMonthCardRemainDays.ToString();
                this.btn_JXbuy.gameObject.SetActive(false);
                // The claim button needs a non-null lobby node that reports a first login today,
                // and openTime equal to 1. Close is also hidden in that case, so claiming is the
                // only exit. Every other case shows the renew button instead.
                if (((this.lobbyPlayerNode != null) && (this.lobbyPlayerNode.m_iTodayFirstLogin == 1)) && (openTime == 1)) {
                    this.btn_gain.gameObject.SetActive(true);
                    this.btn_JXbuy.gameObject.SetActive(false);
                    this.btn_buy.gameObject.SetActive(false);
                    this.btn_close.gameObject.SetActive(false);
                }
                else {
                    this.btn_gain.gameObject.SetActive(false);
                    this.btn_JXbuy.gameObject.SetActive(true);
                    this.btn_buy.gameObject.SetActive(false);
                }
                this.ShowVipTip(false);
            }
            else {
                this.btn_JXbuy.gameObject.SetActive(false);
                this.btn_buy.gameObject.SetActive(true);
                // A VIP level above 0 hides the bonus pictures and the VIP text and centers the
                // buy button at x 0. Level 0 shows them and moves the button to x 212. The button
                // keeps its y in both cases.
                if (BY_VipProfiles.GetVipLevel(iInfullNum) > 0) {
                    this.tf_BI_1.SetActive(false);
                    this.tf_BI_2.SetActive(false);
                    this.tf_TF_Bfont.SetActive(false);
                    this.Spr_vipFont_libtext.gameObject.SetActive(false);
                    this.btn_buy.transform.localPosition = new Vector3(0f, this.btn_buy.transform.localPosition.y, 0f);
                }
                else {
                    this.tf_BI_1.SetActive(true);
                    this.tf_BI_2.SetActive(true);
                    this.tf_TF_Bfont.SetActive(true);
                    this.Spr_vipFont_libtext.gameObject.SetActive(true);
                    this.btn_buy.transform.localPosition = new Vector3(212f, this.btn_buy.transform.localPosition.y, 0f);
                }
                this.ShowVipTip(true);
            }
        }

        /// <summary>
        /// The red alert and VIP text are always set. The remaining labels, sprites and button
        /// words change only when isReadFromLib is set.
        /// </summary>
        private void LabReadMoreFormLib() {
            this.lab_redalert_libtext.text = TextLib.GetText("alert_443");
            this.Spr_vipFont_libtext.text = TextLib.GetText("alert_438");
            if (BY_BasePanel.isReadFromLib) {
                this.lab_1_libtext.text = TextLib.GetText("alert_431");
                this.lab_2_libtext.text = TextLib.GetText("alert_432", new object[] { 0x4e20 });
                this.lab_3_libtext.text = TextLib.GetText("alert_433", new object[] { 20 });
                this.lab_4_libtext.text = TextLib.GetText("alert_434");
                this.lab_5_libtext.text = TextLib.GetText("alert_435", new object[] { 5 });
                this.lab_6_libtext.text = TextLib.GetText("alert_436", new object[] { 2 });
                this.lab_redalert_libtext.text = TextLib.GetText("alert_443");
                this.Spr_vipFont_libtext.text = TextLib.GetText("alert_438");
                this.tf_bottom02.GetComponent<UILabel>().text = TextLib.GetText("alert_437");
                GameTools.SetPicUISprite(this.spr_title_libpic, "zs_title_2", true);
                GameTools.SetPicUISprite(this.spr_bi_1_libpic, "zs_bonus_1", true);
                GameTools.SetPicUISprite(this.spr_bi_2_libpic, "zs_bonus_2", true);
                this.lab_buy_word.text = TextLib.GetText("button_text_002");
                this.lab_gain_word.text = TextLib.GetText("button_text_001");
                this.lab_JXbuy_word.text = TextLib.GetText("button_text_003");
                GameTools.SetPicUISprite(this.Spr_1_pic, "zs_ui_2", true);
                // Places Spr_2 directly after Spr_1 on the x axis, keeping Spr_2's own y and z.
                // For example, Spr_1 at x -100 with width 80 puts Spr_2 at x -20.
                this.Spr_2_pic.transform.localPosition = new Vector3(this.Spr_1_pic.transform.localPosition.x + this.Spr_1_pic.width, this.Spr_2_pic.transform.localPosition.y, this.Spr_2_pic.transform.localPosition.z);
            }
        }

        /// <summary>
        /// Only the buy, renew, claim and close buttons are handled. Clicks from any other object
        /// are logged and then ignored.
        /// </summary>
        protected override void OnClick(GameObject go) {
            CPrint.printString("UI_MonthCard OnClick() go=" + go.name);
            if (((go == this.btn_buy.gameObject) || (go == this.btn_JXbuy.gameObject)) || (go == this.btn_gain.gameObject)) {
                if (go != this.btn_gain.gameObject) {
                    // Buy and renew lead to the same place: the coupon exchange with the monthly
                    // money config.
                    UI_Pay.StartCouponExchange(Conf_Money.confData_Month);
                }
                else if (this.lobbyPlayerNode != null) {
                    // The grant is checked again against the lobby node, so it needs days left and
                    // a first login today. If that fails, nothing is credited and idArr keeps its
                    // earlier contents.
                    bool flag = (this.lobbyPlayerNode.m_iMonthCardRemainDays > 0) && (this.lobbyPlayerNode.m_iTodayFirstLogin == 1);
                    if (flag) {
                        // Resetting before filling means each claim reports only its own props.
                        this.idArr = new int[][] { new int[2] {-1, -1}, new int[2] {-1, -1}, new int[2] {-1, -1}, new int[2] {-1, -1} };
                        for (int i = 0; i < BY_OperationProfiles.m_lisMonthCardAttri.Count; i++) {
                            int iPropID = BY_OperationProfiles.m_lisMonthCardAttri[i].iPropID;
                            int iPropNum = BY_OperationProfiles.m_lisMonthCardAttri[i].iPropNum;
                            this.idArr[i][0] = iPropID;
                            this.idArr[i][1] = iPropNum;
                            // Each configured prop goes through the lobby top bar as it is
                            // recorded, one AddMoneyEtc call per list entry.
                            UI_Lb_Top.self.AddMoneyEtc(iPropID, iPropNum);
                        }
                    }
                }
                // All three purchase buttons destroy the panel. Afterwards the claim opens the
                // result UI with the granted props, while buy and renew reset the two click flags
                // instead.
                UIManager.DestroyUI("130");
                if (go == this.btn_gain.gameObject) {
                    UIManager.OpenUI("216", new object[] { this.idArr, TextLib.GetText("cz_noblegift") }, 0f, 0f);
                }
                else {
                    LoginGameOpenUI.isForbidClick = false;
                    UIManager.isAllowClickOpenUI = false;
                }
            }
            else if (go == this.btn_close.gameObject) {
                // The close animation gets "Close" as its callback name, and that method destroys
                // the panel. The next queued UI is then opened.
                base.PlayUIOpenVClose(1, "Close");
                LoginGameOpenUI.OpenSortUI();
            }
        }

        /// <summary>
        /// The child objects must be cached here first, because LabReadMoreFormLib, Init and
        /// ShowVipTip all use them.
        /// </summary>
        public override void ShowUI(object objEx) {
            base.ShowUI(objEx);
            Tools.SetUICloseBtnBoxCollider(this.btn_close);
            // The game state selects the data source. The lobby uses the lobby node's total top-up
            // and day count. In game, the top-up count comes from the game node and the days from
            // global data.
            this.isAtLobby = BY_GlobalData.GetGameState() == BY_GlobalData.State_Game.State_Lobby;
            base.PlayUIOpenVClose(0, null);
            this.tf_bottomVip = base.transform.Find("tf_bottom").gameObject;
            this.tf_bottom02 = base.transform.Find("tf_bottom02").gameObject;
            this.tf_bottomVip.SetActive(false);
            this.tf_BI_1 = base.transform.Find("tf_bottom/BI-1").gameObject;
            this.tf_BI_2 = base.transform.Find("tf_bottom/BI-2").gameObject;
            this.tf_TF_Bfont = base.transform.Find("tf_bottom/TF-Bfont").gameObject;
            int iInfullNum = 0;
            int iMonthCardRemainDays = 0;
            if (this.isAtLobby) {
                this.lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
                iInfullNum = this.lobbyPlayerNode.m_iTotalInfullNum;
                iMonthCardRemainDays = this.lobbyPlayerNode.m_iMonthCardRemainDays;
            }
            else {
                this.gamePlayerNode = GDUtil.myPlay as BY_GamePlayerNode;
                iInfullNum = this.gamePlayerNode.m_iInfullCount;
                iMonthCardRemainDays = BY_GlobalData.g_iMonthCardRemainDays;
            }
            // The increment comes before Init, so the first showing is the one that sees openTime
            // equal to 1.
            openTime++;
            this.LabReadMoreFormLib();
            base.gameObject.SetActive(true);
            this.Init(iInfullNum, iMonthCardRemainDays);
        }

        /// <summary>
        /// Exactly one of the two bottom areas is active after each call: the VIP tip when true,
        /// tf_bottom02 when false.
        /// </summary>
        private void ShowVipTip(bool bIsShow) {
            if (bIsShow) {
                this.tf_bottomVip.SetActive(true);
                this.tf_bottom02.SetActive(false);
            }
            else {
                this.tf_bottom02.SetActive(true);
                this.tf_bottomVip.SetActive(false);
            }
        }
    }
}
