/*
 * Shows the first-package award for the player's login day. ShowUI reads loginDay and takes three
 * consecutive entries from m_lisFirstPackageAttri starting at (day-1)*3. It shows their icons and
 * counts and schedules an automatic confirm after 5 s. Confirming, by click or by timer, hides the
 * popup and tweens the three goods toward the bag button with staggered delays. HashCall0 to
 * HashCall2 then hide each item and pulse the bag. ShowAlertToFish grants the items once and shows
 * an alert whose callback, ToFish, enters a room.
 */
using UnityEngine;
using System.Collections;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;
using Happy_BuYus.Util;

namespace Happy_BuYu.Lobby
{
    public class UI_SailShowAward : BY_BasePanel
    {
        private const string TAG = "UI_SailShowAward ";
        public static UI_SailShowAward self;

        public UIButton confirm_btn;

        public UISprite goods0_spr;
        public UILabel goods_num0_lab;

        public UISprite goods1_spr;
        public UILabel goods_num1_lab;

        public UISprite goods2_spr;
        public UILabel goods_num2_lab;

        public UITexture mask;

        private GameObject singleGoods0;
        private GameObject singleGoods1;
        private GameObject singleGoods2;
        GameObject popup;
        GameObject QHLB;

        /// <summary>
        /// The static count is initialised before any instance exists, so this array has three
        /// slots matching singleGoods0 to singleGoods2.
        /// </summary>
        private GameObject[] arrSingleGoods = new GameObject[m_iAwardTypeNum];
        private static int m_iAwardTypeNum = 3;

        /// <summary>
        /// 是否已添加物品
        /// </summary>
        private bool bAddMoneyDone = false;
        /// <summary>
        /// Day 1 maps to entries 0-2, day 2 to entries 3-5, and so on.
        /// </summary>
        int day = 1;

        private string[] texNames = { "00", "by_lobby_lhs_D2_icon", "by_lobby_lhs_D3_icon" };
        /// <summary>
        /// 从Lib读取的组件
        /// </summary>
        #region 从Lib读取
        public UISprite spr_firstpackage_libpic;

        public UILabel confirm_lab;
        #endregion

        public UI_SailShowAward()
        {
        }

        #region Unity Call Back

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

            // The as-cast yields null if myPlay is not a BY_LbPlayerNode, and reading loginDay
            // would then throw.
            BY_LbPlayerNode data = GDUtil.myPlay as BY_LbPlayerNode;
            day = data.loginDay;

            this.LabReadMoreFormLib();
			this.gameObject.SetActive(true);
			BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, (int)enumLog.OpenSailShowAward);
			
			this.singleGoods0 = transform.FindChild("LbFirstPackage/singleGoods0").gameObject;
            this.singleGoods1 = transform.FindChild("LbFirstPackage/singleGoods1").gameObject;
            this.singleGoods2 = transform.FindChild("LbFirstPackage/singleGoods2").gameObject;
			
			this.singleGoods0.SetActive(true);
			this.singleGoods1.SetActive(true);
			this.singleGoods2.SetActive(true);
			
			this.arrSingleGoods[0] = this.singleGoods0;
			this.arrSingleGoods[1] = this.singleGoods1;
			this.arrSingleGoods[2] = this.singleGoods2;

            this.popup = transform.FindChild("LbFirstPackage/popup").gameObject;
            this.QHLB = transform.FindChild("LbFirstPackage/QHLB").gameObject;

            // For example, day 3 gives index 6, so entries 6, 7 and 8 are shown. The list must
            // hold at least day*3 entries.
            int index = (day - 1) * m_iAwardTypeNum;

            GameTools.SetGoodsIconUISprite(goods0_spr, BY_OperationProfiles.m_lisFirstPackageAttri[index].iPropID);
            GameTools.SetGoodsIconUISprite(goods1_spr, BY_OperationProfiles.m_lisFirstPackageAttri[index + 1].iPropID);
            GameTools.SetGoodsIconUISprite(goods2_spr, BY_OperationProfiles.m_lisFirstPackageAttri[index + 2].iPropID);

            goods_num0_lab.text = BY_OperationProfiles.m_lisFirstPackageAttri[index].iPropNum + "";
            goods_num1_lab.text = BY_OperationProfiles.m_lisFirstPackageAttri[index + 1].iPropNum + "";
            goods_num2_lab.text = BY_OperationProfiles.m_lisFirstPackageAttri[index + 2].iPropNum + "";


            //5秒后自动点击领取
            Invoke("ClickConfirm", 5f);
		}

		protected override void OnClick(GameObject go)
		{
			CPrint.printString ("UI_SailShowAward OnClick() go=" + go.name);

			if (go == this.confirm_btn.gameObject)
			{
                // Stops the 5 s auto-confirm so a manual press does not run the sequence twice;
                // the timer path calls this same handler.
                CancelInvoke("ClickConfirm");

                BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, (int)enumLog.GetShowAward);

                popup.SetActive(false);
                QHLB.SetActive(false);

                // The y target is -320 divided by the parent's y scale. The x target becomes the
                // bag button's x when that button exists, and is -39 otherwise.
                Vector3 end = new Vector3((float)-39, (float)-320 / transform.parent.localScale.y, 0);
                // With three award types this gives 1/4, so each item shrinks to 0.25 of its size.
                float scaleRate = 1.0f / (m_iAwardTypeNum + 1);//当前物品的大小系数

                if(UI_Lb_Bottom.self != null && UI_Lb_Bottom.self.btn_Bag != null)
                {
                    end.x = UI_Lb_Bottom.self.btn_Bag.transform.localPosition.x;
                }

                Hashtable ht = null;

                for (int i = 0; i < m_iAwardTypeNum; i++)
                {

                    #region iTween
                    ht = new Hashtable();
                    ht.Add("position", end);
                    ht.Add("time", 0.6f);
                    ht.Add("islocal", true);
                    // Item i starts 0.5 + 0.2i s after the press (0.5, 0.7 and 0.9 s). Each tween
                    // lasts 0.6 s, so they end at 1.1, 1.3 and 1.5 s.
                    ht.Add("delay", 0.5f + 0.2f * i);
                    ht.Add("easetype", iTween.EaseType.linear);
                    iTween.MoveTo(this.arrSingleGoods[i], ht);

                    ht = new Hashtable();
					ht.Add("scale",Vector3.one * scaleRate);
                    ht.Add("time", 0.6f);
                    ht.Add("delay", 0.5f + 0.2f * i);
                    ht.Add("easetype", iTween.EaseType.linear);
                    ht.Add("myoncomplete", this);

                    iTween.ScaleTo(this.arrSingleGoods[i], ht);

                    // Calls HashCall0, HashCall1 or HashCall2 by name at each tween's end. The
                    // award count must stay at 3, since only those three methods are defined.
                    Invoke("HashCall" + i, 1.1f + 0.2f * i);
                    #endregion
                }

                // When AlertFreeMemoryNotEnough returns false, ShowAlertToFish runs at 1.7 s,
                // after the last item lands at 1.5 s. Otherwise it is left to the callback passed
                // in.
                if (BY_AlertPanel.AlertFreeMemoryNotEnough(new MessageCallBack(ShowAlertToFish)) == false)
                {
                    Invoke("ShowAlertToFish", 1.7f);
                }

                BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId, 110, "UI_SailShowAward 点击领取起航礼包");
			}
		}

		#endregion

        #region LogicMethord

        public void ShowAlertToFish()
        {
			//领取礼物
			BY_GameRecord.getInstance().SendRecord(BY_GlobalData.m_iUserId, (int)enumLog.FreePlay_CoinCountPopup);
			// Items are granted only once, even if this method is reached both through the memory
			// alert callback and again later.
			if (this.bAddMoneyDone == false)
			{
				this.bAddMoneyDone = true;

				BY_LbPlayerNode data = GDUtil.myPlay as BY_LbPlayerNode;

                int index = (day - 1) * m_iAwardTypeNum;

                // Walks the same three entries shown in ShowUI and adds each one's prop count.
                for (int i = index; i < index + m_iAwardTypeNum; i++)
				{
                    int id = BY_OperationProfiles.m_lisFirstPackageAttri[i].iPropID;
                    int value = BY_OperationProfiles.m_lisFirstPackageAttri[i].iPropNum;

					UI_Lb_Top.self.AddMoneyEtc(id, value);//起航礼物
				}
                this.gameObject.SetActive(false);
			}
			
			// The alert is shown on every call, even when the items were already granted.
			BY_AlertPanel.m_instance.isFullScreenOnClick = true;
			BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_019"), TextLib.GetText("alert_001"), new MessageCallBack(ToFish));
		}

		/// <summary>
		/// 跳转捕鱼
		/// </summary>
		private void ToFish()
		{
			BY_GameRecord.getInstance().SendGameNode(BY_GlobalData.m_iUserId, (int)enumGameNode.ReceiveStartPackage_209, "UI_SailShowAward 点击领取起航礼包");

            LoginGameOpenUI.isForbidClick = false;
            LoginGameOpenUI.openSortUI = LoginGameOpenUI.finishUI;

            // The room is entered only when both the lobby mediator and the scene chooser exist;
            // otherwise only the two flags above change.
            if (BY_LbMainMediator.Instance != null && BY_LbChooseScenePanel.self != null)
            {
                if (BY_VersionProfiles.IsNewerGuide())
                {
                    BY_LbChooseScenePanel.self.GotoRoom_Newer();
                }
                else
                {
                    BY_LbChooseScenePanel.self.GotoRoom_GoPlay(false);
                }
            }   
		}

        private void ClickConfirm()
        {
            this.OnClick(this.confirm_btn.gameObject);
        }

        private void HashCall0()
        {
            this.arrSingleGoods[0].SetActive(false);
            UI_Lb_Bottom.self.PlayBagBtnScale();
        }

		private void HashCall1()
		{
			this.arrSingleGoods[1].SetActive(false);
            UI_Lb_Bottom.self.PlayBagBtnScale();
		}

		private void HashCall2()
		{
            // The last item also clears the mask, because by then every item has landed.
            this.mask.alpha = 0;
			this.arrSingleGoods[2].SetActive(false);
            UI_Lb_Bottom.self.PlayBagBtnScale();
		}
        #endregion

        #region 从Lib 读取
        private void LabReadMoreFormLib()
        {
            // The sprite and button text are replaced only when lib reading is on.
            if (!BY_BasePanel.isReadFromLib)
                return;

            GameTools.SetPicUISprite(this.spr_firstpackage_libpic, "by_gxnhd", true);
            this.confirm_lab.text = TextLib.GetText("button_text_001");

            return;
        }
        #endregion

    }
}
