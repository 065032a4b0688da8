using UnityEngine;
using Happy_BuYu.UITool;
using Happy_BuYu.GlobalVO;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Fast-match bar of the fish scene: the local player's rank in the match (by match points),
    /// points, shots left and the time left of the round.
    /// </summary>
    public class UI_FastMatchRanking : BY_BasePanel
    {
        private const string TAG = "UI_FastMatchRanking ";

        public static UI_FastMatchRanking self = null;

        public UILabel lab_rank;
        public UILabel lab_point;
        public UILabel lab_shotNum;
        public UILabel lab_time;

        private bool m_bCountdown = false;
        private float m_fEndTime = 0f;
        private int m_iShowSecond = -1;
        private int m_iRank = 0;

        public override void Awake()
        {
            self = this;
            base.Awake();
            gameObject.SetActive(false);
        }

        public void OnDestroy()
        {
            if (self == this)
            {
                self = null;
            }
        }

        /// <summary>
        /// Shows the bar for a fast-match room; the result panel of the match is made ready too,
        /// since the match end shows it at once.
        /// </summary>
        public void Show()
        {
            gameObject.SetActive(true);
            RefreshLabels();
            UI_FastMatchResult.LoadUI();
        }

        /// <summary>
        /// The round starts: the time limit of a fast match counts down.
        /// </summary>
        public void StartCountdown()
        {
            m_bCountdown = true;
            m_fEndTime = Time.time + BY_SpeedMatchProfile.time_FastMatch;
            m_iShowSecond = -1;
        }

        /// <summary>
        /// The server announced new ranks: rank, points and shots are shown again.
        /// </summary>
        public void RefresRankingInfo(FastMatchRankInfo rankInfo)
        {
            m_iRank = rankInfo.cRank;
            RefreshLabels();
        }

        private void RefreshLabels()
        {
            BY_GamePlayerNode myPlay = GDUtil.myPlay as BY_GamePlayerNode;
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            if (myPlay == null || tableItem == null)
            {
                return;
            }
            // the server's rank among the match's players, once it told one; till then the table's
            int iRank = m_iRank > 0 ? m_iRank : 1;
            for (int i = 0; i < tableItem.m_ArrSPlayers.Length && m_iRank == 0; i++)
            {
                BY_GamePlayerNode player = tableItem.m_ArrSPlayers[i] as BY_GamePlayerNode;
                if (player != null && player != myPlay && player.m_iFastMatchPoint > myPlay.m_iFastMatchPoint)
                {
                    iRank++;
                }
            }
            if (lab_rank != null)
            {
                lab_rank.text = iRank.ToString();
            }
            if (lab_point != null)
            {
                lab_point.text = myPlay.m_iFastMatchPoint.ToString();
            }
            if (lab_shotNum != null)
            {
                lab_shotNum.text = myPlay.m_iFastMatchLeftShotNum.ToString();
            }
        }

        public void Update()
        {
            if (!m_bCountdown)
            {
                return;
            }
            int iLeft = Mathf.Max(0, Mathf.CeilToInt(m_fEndTime - Time.time));
            if (iLeft != m_iShowSecond)
            {
                m_iShowSecond = iLeft;
                if (lab_time != null)
                {
                    lab_time.text = string.Format("{0:D2}:{1:D2}", iLeft / 60, iLeft % 60);
                }
                RefreshLabels();
            }
            if (iLeft <= 0)
            {
                m_bCountdown = false;
            }
        }
    }
}
