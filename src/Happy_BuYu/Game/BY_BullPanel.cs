using System.Collections.Generic;
using UnityEngine;
using Happy_BuYu.UITool;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Bulletin bar of the fish scene: server notices (bull messages) queue up and show one after
    /// the other in bull_lab. Nothing shows before the child port has logged in, nor while a
    /// level change is running.
    /// </summary>
    public class BY_BullPanel : BY_BasePanel
    {
        private const string TAG = "BY_BullPanel ";

        /// <summary>
        /// Seconds one notice stays on the bar.
        /// </summary>
        public const float SHOW_TIME = 8f;

        public GameObject bull_bg;
        public UILabel bull_lab;

        private class BullInfo
        {
            public int iType;
            public int iVipType;
            public char cBlueDiamondLevel;
            public string strContent;
        }

        private Queue<BullInfo> m_queBull = new Queue<BullInfo>();
        private bool m_bDisplayBull = false;
        private bool m_bInTollGate = false;
        private float m_fShowEndTime = 0f;
        private bool m_bShowing = false;

        public override void Awake()
        {
            base.Awake();
            ShowBar(false);
        }

        /// <summary>
        /// Queues a notice: its type, the sender's VIP and blue diamond level, and its text.
        /// </summary>
        public void Display(int iType, int iVipType, char cBlueDiamondLevel, string strContent)
        {
            BullInfo info = new BullInfo();
            info.iType = iType;
            info.iVipType = iVipType;
            info.cBlueDiamondLevel = cBlueDiamondLevel;
            info.strContent = strContent;
            m_queBull.Enqueue(info);
        }

        public void SetDisplayBull(bool bDisplay)
        {
            m_bDisplayBull = bDisplay;
            if (!bDisplay)
            {
                StopShow();
            }
        }

        /// <summary>
        /// A level change starts (true) or ends (false); the bar is hidden meanwhile.
        /// </summary>
        public void TollGate(bool bInTollGate)
        {
            m_bInTollGate = bInTollGate;
            if (bInTollGate)
            {
                StopShow();
            }
        }

        public void Update()
        {
            if (m_bShowing && Time.time >= m_fShowEndTime)
            {
                StopShow();
            }
            if (m_bShowing || !m_bDisplayBull || m_bInTollGate || m_queBull.Count == 0)
            {
                return;
            }
            BullInfo info = m_queBull.Dequeue();
            if (bull_lab != null)
            {
                bull_lab.text = info.strContent;
            }
            ShowBar(true);
            m_bShowing = true;
            m_fShowEndTime = Time.time + SHOW_TIME;
        }

        private void StopShow()
        {
            m_bShowing = false;
            ShowBar(false);
        }

        private void ShowBar(bool bShow)
        {
            if (bull_bg != null)
            {
                bull_bg.SetActive(bShow);
            }
            if (bull_lab != null)
            {
                bull_lab.gameObject.SetActive(bShow);
            }
        }
    }
}
