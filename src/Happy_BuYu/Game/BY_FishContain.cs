using System;
using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The live fish of the scene: creates them from the level's fish infos, steps them every
    /// logic frame, and passes deaths, attacks and special states on to the fish concerned.
    /// </summary>
    public class BY_FishContain
    {
        private const string TAG = "BY_FishContain ";

        public static BY_FishContain m_instance = null;
        public static BY_FishAnimManage m_animManage = null;

        /// <summary>
        /// Fish of this type are urchins (BY_Urchins), which other fish can throw.
        /// </summary>
        public const int URCHIN_FISH_TYPE = 11;

        public List<BY_FishBase> m_lisFishs = new List<BY_FishBase>();

        /// <summary>
        /// Parent of every fish body; it stays at the origin so a body's local position is its
        /// place in the fish plane.
        /// </summary>
        private GameObject m_fishContain;

        private List<uint> m_lisLifeOver = new List<uint>();

        public BY_FishContain()
        {
            m_fishContain = new GameObject("fishContain");
            m_animManage = m_fishContain.AddComponent<BY_FishAnimManage>();
            m_animManage.Init();
            m_instance = this;
        }

        /// <summary>
        /// Creates one fish; a fish whose body cannot be built is dropped.
        /// </summary>
        public void AddFish(FishGeneralInfo fishGeneralInfo)
        {
            BY_FishBase fish = null;
            if (fishGeneralInfo.iFishType == URCHIN_FISH_TYPE)
            {
                fish = new BY_Urchins();
            }
            else
            {
                fish = new BY_FishBase();
            }

            bool bOk = fish.SetFishInfo(fishGeneralInfo);
            if (fish.m_pFishBodyInfo == null)
            {
                return;
            }
            Vector3 localPos = fish.m_pFishBodyInfo.transform.localPosition;
            fish.m_pFishBodyInfo.transform.parent = m_fishContain.transform;
            fish.m_pFishBodyInfo.transform.localPosition = localPos;
            if (!bOk)
            {
                fish.Destory(true);
                return;
            }
            m_lisFishs.Add(fish);
        }

        public BY_FishBase GetFish(int iMainID, int iSubID)
        {
            for (int i = 0; i < m_lisFishs.Count; i++)
            {
                if (m_lisFishs[i].m_iMainID == iMainID && m_lisFishs[i].m_iSubID == iSubID)
                {
                    return m_lisFishs[i];
                }
            }
            return null;
        }

        public void Update()
        {
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            UpdateLifeTime(tableItem);

            for (int i = 0; i < m_lisFishs.Count; i++)
            {
                m_lisFishs[i].Update();
            }
            // Fish that finished dying or left the board have already given their body back.
            for (int i = m_lisFishs.Count - 1; i >= 0; i--)
            {
                if (m_lisFishs[i].m_fishStatus == BY_FishBase.FishStatus.FISH_DESTROY_STATUS)
                {
                    if (m_lisFishs[i].m_bGaintFish)
                    {
                        InsideMsgUtil.SendInsideMsg("removeGaintFish", m_lisFishs[i].m_iFishType, (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey);
                    }
                    m_lisFishs.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Fish with a limited life (special fish) leave the board when their frames run out.
        /// </summary>
        private void UpdateLifeTime(BY_GameTableItem tableItem)
        {
            if (tableItem == null || tableItem.m_dicLogicSpeLife.Count == 0)
            {
                return;
            }
            m_lisLifeOver.Clear();
            foreach (KeyValuePair<uint, LogicSpeLifeInfo> item in tableItem.m_dicLogicSpeLife)
            {
                item.Value.iFishLeftTime--;
                if (item.Value.iFishLeftTime <= 0)
                {
                    m_lisLifeOver.Add(item.Key);
                }
            }
            for (int i = 0; i < m_lisLifeOver.Count; i++)
            {
                tableItem.m_dicLogicSpeLife.Remove(m_lisLifeOver[i]);
                for (int j = 0; j < m_lisFishs.Count; j++)
                {
                    if (m_lisFishs[j].m_iMainID == (int)m_lisLifeOver[i])
                    {
                        m_lisFishs[j].HandleOutBoard();
                    }
                }
            }
        }

        /// <summary>
        /// Level change starts: every fish still swimming leaves the board.
        /// </summary>
        public void TollGate()
        {
            for (int i = 0; i < m_lisFishs.Count; i++)
            {
                m_lisFishs[i].HandleOutBoard();
            }
        }

        /// <summary>
        /// Level change is over: anything left of the old level goes, the new level's fish come
        /// from the level data.
        /// </summary>
        public void TollGateEnd()
        {
            for (int i = 0; i < m_lisFishs.Count; i++)
            {
                m_lisFishs[i].HandleOutBoard();
            }
        }

        public void FishDead(int iMainID, int iSubID, int iFishType, int iExtraGoldNum, bool bDoubleMatchScore, int iDeadDelay)
        {
            BY_FishBase fish = GetFish(iMainID, iSubID);
            if (fish == null)
            {
                if (CPrint.isPrint)
                {
                    Debug.Log(TAG + "FishDead() no fish main:" + iMainID + " sub:" + iSubID + " type:" + iFishType);
                }
                return;
            }
            fish.Dead(true, iExtraGoldNum, iDeadDelay);
        }

        public void FishAttack(LogicShotInfo shotInfo)
        {
            BY_FishBase fish = GetFish(shotInfo.iMainID, shotInfo.iSubID);
            if (fish == null)
            {
                return;
            }
            fish.Attack(shotInfo.cAttackPos, shotInfo.cShotID, shotInfo.cShotType);
        }

        /// <summary>
        /// The view turned (own seat changed): screen collision points are worked out again.
        /// </summary>
        public void AdjustPosition()
        {
            for (int i = 0; i < m_lisFishs.Count; i++)
            {
                if (m_lisFishs[i].m_pFishBodyInfo != null)
                {
                    m_lisFishs[i].ComputeCollisionPoint();
                }
            }
        }

        public void AddSpeStatus(int iMainID, int iSubID, BY_GameGlobalParam.FishSpeStatus speStatus)
        {
            BY_FishBase fish = GetFish(iMainID, iSubID);
            if (fish != null)
            {
                fish.AddSpeStatus(speStatus);
            }
        }

        public void RemoveSpeStatus(int iMainID, int iSubID, BY_GameGlobalParam.FishSpeStatus speStatus)
        {
            BY_FishBase fish = GetFish(iMainID, iSubID);
            if (fish != null)
            {
                fish.RemoveSpeStatus(speStatus);
            }
        }
    }
}
