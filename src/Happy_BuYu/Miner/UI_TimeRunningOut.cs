using UnityEngine;
using Happy_BuYu.GlobalVO;
using Happy_BuYu.Lobby;
using PokerCommon.Util;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// Offered when time or steps run out while the target can still be reached: buy an extension
    /// (HANDLE_MINER_ADD_TIME) or give up, which fails the level.
    /// </summary>
    public class UI_TimeRunningOut : MonoBehaviour
    {
        private const string TAG = "UI_TimeRunningOut ";

        public static UI_TimeRunningOut self;

        /// <summary>
        /// Number of the next extension in this level, from 1; UI_GoldenMiner.HideUI resets it.
        /// </summary>
        public int BuyAmount = 1;

        /// <summary>
        /// Price and gain of the extension on offer; the add-time reply reads it.
        /// </summary>
        public MinerAddTimeData addtimeData;

        private GameObject btn_Buy;
        private GameObject btn_Close;
        private UILabel lab_Price;
        private UILabel lab_Add;

        void Awake()
        {
            self = this;
            btn_Buy = transform.FindChild("btn_Buy").gameObject;
            btn_Close = transform.FindChild("btn_Close").gameObject;
            lab_Price = transform.FindChild("btn_Buy/lab_Price").GetComponent<UILabel>();
            lab_Add = transform.FindChild("lab_Add").GetComponent<UILabel>();
            BY_MinerTools.AddClick(btn_Buy, OnClick);
            BY_MinerTools.AddClick(btn_Close, OnClick);
        }

        public static void ShowUI()
        {
            self.addtimeData = BY_GoldenMinerData.GetAddTimeData(self.BuyAmount);
            if (self.addtimeData == null)
            {
                // Nothing to sell: the level is simply lost.
                self.GiveUp();
                return;
            }
            self.lab_Price.text = self.addtimeData.BuyPrice[1].ToString();
            if (UI_GoldenMiner.self.passLimitType == BY_MinerLevelBase.PassLevelLimitType.PASSTYPE_TIME)
            {
                self.lab_Add.text = "+" + self.addtimeData.AddTimeOrStep[0] + TextLib.GetText("alert_446");
            }
            else
            {
                self.lab_Add.text = "+" + self.addtimeData.AddTimeOrStep[1] + TextLib.GetText("alert_483");
            }
            self.gameObject.SetActive(true);
        }

        private void OnClick(GameObject go)
        {
            if (go == btn_Buy)
            {
                BY_LbPlayerNode lobbyPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
                // Same currency check as the prop shop: 1 is diamonds, 2 is coupons.
                if (addtimeData.BuyPrice[0] == 1 && lobbyPlayerNode._m_iIntegral < addtimeData.BuyPrice[1])
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_101"), null, null);
                    return;
                }
                if (addtimeData.BuyPrice[0] == 2 && lobbyPlayerNode.coupon < addtimeData.BuyPrice[1])
                {
                    BY_AlertPanel.m_instance.Display(TextLib.GetText("alert_071"), null, null);
                    return;
                }
                BY_MinerNetSender.SendMinerAddTime();
            }
            else if (go == btn_Close)
            {
                GiveUp();
            }
        }

        private void GiveUp()
        {
            gameObject.SetActive(false);
            UI_GoldenMiner.self.panel_Second.gameObject.SetActive(false);
            UI_GoldenMiner.self.ChangeMinerGameState(UI_GoldenMiner.GameState.GAME_OVER);
        }
    }
}
