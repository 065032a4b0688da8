/*
 * Walks the panels shown after login through a fixed sequence held in openSortUI. Each OpenSortUI
 * call moves the marker on before opening a panel, so the next call continues with the following
 * step. Steps whose conditions fail recurse straight into the next one. StartOpenSortOpenUI begins
 * the sequence at most once until Clear resets the counter.
 */
using Happy_BuYu.Lobby;
using PokerCommon.Util;

namespace Happy_BuYu.GlobalVO
{
    public class LoginGameOpenUI
    {
        private const string TAG = "LoginGameOpenUI ";

        public static int loginNotice = 1;

        public static int newLogicGiftUI = 2;

        public static int monthCardUI = 3;

        public static int EnterGameSpecialAlert = 4;

        public static int ActivityAdvertisementUI = 5;

        public static int CustomizeActivityUI = 6;

        public static int SendGainJiuJiJin = 7;

        public static int finishUI = 8;

        /// <summary>
        /// Next step to run, compared against the step constants above.
        /// </summary>
        public static int openSortUI = loginNotice;

        /// <summary>
        /// Non-zero once the sequence has been started, blocking repeat starts.
        /// </summary>
        private static int time = 0;
        public static bool isForbidClick = false;
        public static void StartOpenSortOpenUI()
        {
            if (time > 0)
            {
                return;
            }
            time++;
            openSortUI = loginNotice;
            isForbidClick = true;
            OpenSortUI();
        }

        public static void OpenSortUI()
        {
            BY_LbPlayerNode bY_LbPlayerNode = GDUtil.myPlay as BY_LbPlayerNode;
            // For new players the walk stops without advancing, so a later call resumes at the
            // same step.
            if (openSortUI == finishUI || BY_GlobalData.g_bIsNewer)
            {
                return;
            }
            if (openSortUI == loginNotice)
            {
                openSortUI = newLogicGiftUI;
                // The notice panel opens only when notices are queued; otherwise the walk goes on
                // to the gift panel.
                if (UI_LoginNotice.noticeSends.Count > 0)
                {
                    UIManager.OpenUI("148", true);
                }
                else
                {
                    OpenSortUI();
                }
            }
            else if (openSortUI == newLogicGiftUI)
            {
                openSortUI = monthCardUI;
                UIManager.OpenUI("136");
            }
            else if (openSortUI == monthCardUI)
            {
                openSortUI = EnterGameSpecialAlert;
                // The month-card panel appears on a first login, or when today is the first login
                // and days remain on the card.
                if (bY_LbPlayerNode.m_iTodayFirstLogin == 1 || BY_GlobalData.m_firstLogin == 1)
                {
                    if (bY_LbPlayerNode.m_iMonthCardRemainDays > 0 || BY_GlobalData.m_firstLogin == 1)
                    {
                        UIManager.OpenUI("130");
                    }
                    else
                    {
                        OpenSortUI();
                    }
                }
                else
                {
                    OpenSortUI();
                }
            }
            else if (openSortUI == EnterGameSpecialAlert)
            {
                // This step opens nothing and passes straight to the activity panel.
                openSortUI = ActivityAdvertisementUI;
                OpenSortUI();
            }
            else if (openSortUI == ActivityAdvertisementUI)
            {
                openSortUI = CustomizeActivityUI;
                UIManager.OpenUI("138");
            }
            else if (openSortUI == CustomizeActivityUI)
            {
                openSortUI = SendGainJiuJiJin;
                UIManager.OpenUI("196", 1);
            }
            else if (openSortUI == SendGainJiuJiJin)
            {
                openSortUI = finishUI;
                // Example: on today's first login with 2500 money, the daily request is sent; with
                // 3001 it is not.
                if (bY_LbPlayerNode.m_iTodayFirstLogin == 1 && bY_LbPlayerNode.m_iMoney <= 3000)
                {
                    BY_LbHttpMsgReq.SendDailyGetReq();
                }
                isForbidClick = false;
                UIManager.isAllowClickOpenUI = false;
            }
        }

        public static void OpenMonthCardUI()
        {
        }

        public static void Clear()
        {
            openSortUI = loginNotice;
            time = 0;
        }
    }
}
