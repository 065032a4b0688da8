using System;
using System.Collections.Generic;
using UnityEngine;
using PokerCommon.Util;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// The running level (toll gate): counts its logic frames and sends in the fish of the level,
    /// its random sample and its lineup when their frame comes, plus the special fish the server
    /// announces. Level fish whose frame had passed when the player joined are not sent in (the
    /// server lists the fish still on screen, and those come as special fish); a special fish
    /// whose frame is already past starts part way along its track.
    /// </summary>
    public class BY_FishTollGate
    {
        private const string TAG = "BY_FishTollGate ";

        /// <summary>
        /// Fish type of a fish group; its track-or-script value is a script id.
        /// </summary>
        public const int GROUP_FISH_TYPE = 100;

        public static BY_FishTollGate m_instance = null;

        private BY_FishContain m_fishContain;
        private bool m_bStart = false;

        private int m_iTollGateId;
        private int m_iRandSwatchId;
        private int m_iLineupId;
        private int m_iNowFrameIndex;

        private List<int> m_lisEnterMainIDs = new List<int>();
        private List<int> m_lisEnterSubIDs = new List<int>();

        /// <summary>
        /// Level, sample and lineup fish still to come, in frame order; the bool marks sample fish,
        /// which the server may forbid by type.
        /// </summary>
        private List<KeyValuePair<LogicSpeFishCreateInfo, bool>> m_lisReadyCreate = new List<KeyValuePair<LogicSpeFishCreateInfo, bool>>();
        private List<LogicSpeFishCreateInfo> m_lisSpeFishCreate = new List<LogicSpeFishCreateInfo>();

        public void SetNowTollGateInfo(int iTollGateId, int iRandSwatchId, int iLineupId, int iServerFrameIndex, List<int> lisEnterMainIDs, List<int> lisEnterSubIDs)
        {
            m_iTollGateId = iTollGateId;
            m_iRandSwatchId = iRandSwatchId;
            m_iLineupId = iLineupId;
            m_iNowFrameIndex = iServerFrameIndex;
            m_lisEnterMainIDs = lisEnterMainIDs;
            m_lisEnterSubIDs = lisEnterSubIDs;

            m_lisReadyCreate.Clear();
            AddReadyCreate(FishTollGateUtil.GetTollGate(iTollGateId), false);
            AddReadyCreate(FishRandSwatchUtil.GetRandSwatch(iRandSwatchId), true);
            if (iLineupId != 0)
            {
                AddReadyCreate(FishLineupUtil.GetLineup(iLineupId), false);
            }
            m_lisReadyCreate.Sort((a, b) => a.Key.iCreateFrame.CompareTo(b.Key.iCreateFrame));

            if (CPrint.isPrint)
            {
                Debug.Log(TAG + "SetNowTollGateInfo tollGate:" + iTollGateId + " swatch:" + iRandSwatchId + " lineup:" + iLineupId
                    + " frame:" + iServerFrameIndex + " fish:" + m_lisReadyCreate.Count);
            }
        }

        private void AddReadyCreate(List<LogicSpeFishCreateInfo> lisCreate, bool bRandSwatch)
        {
            for (int i = 0; i < lisCreate.Count; i++)
            {
                if (lisCreate[i].iCreateFrame < m_iNowFrameIndex)
                {
                    continue;
                }
                m_lisReadyCreate.Add(new KeyValuePair<LogicSpeFishCreateInfo, bool>(lisCreate[i], bRandSwatch));
            }
        }

        /// <summary>
        /// A special fish (or a fish already on screen at entry); the info is copied because the
        /// table reuses its object for the next notice.
        /// </summary>
        public void AddSpeFishCreateInfo(LogicSpeFishCreateInfo speFishCreateInfo)
        {
            LogicSpeFishCreateInfo info = new LogicSpeFishCreateInfo();
            info.iFishMainID = speFishCreateInfo.iFishMainID;
            info.iFishType = speFishCreateInfo.iFishType;
            info.iMultiFlag = speFishCreateInfo.iMultiFlag;
            info.bCycle = speFishCreateInfo.bCycle;
            info.iCreateFrame = speFishCreateInfo.iCreateFrame;
            info.iTrackOrScript = speFishCreateInfo.iTrackOrScript;
            m_lisSpeFishCreate.Add(info);
        }

        public int GetNowTollGateFrameIndex()
        {
            return m_iNowFrameIndex;
        }

        public void TollGateStart(BY_FishContain fishContain)
        {
            m_fishContain = fishContain;
            m_bStart = true;
            CreateReadyFish();
        }

        /// <summary>
        /// Drops every creation still waiting, of the level and of the server.
        /// </summary>
        public void ClearFishCreate()
        {
            m_lisReadyCreate.Clear();
            m_lisSpeFishCreate.Clear();
        }

        /// <summary>
        /// One logic frame of the level.
        /// </summary>
        public void Update()
        {
            if (!m_bStart)
            {
                return;
            }
            m_iNowFrameIndex++;
            CreateReadyFish();
        }

        private void CreateReadyFish()
        {
            if (m_fishContain == null)
            {
                return;
            }
            BY_GameTableItem tableItem = GDUtil.tableItem as BY_GameTableItem;
            while (m_lisReadyCreate.Count > 0 && m_lisReadyCreate[0].Key.iCreateFrame <= m_iNowFrameIndex)
            {
                KeyValuePair<LogicSpeFishCreateInfo, bool> ready = m_lisReadyCreate[0];
                m_lisReadyCreate.RemoveAt(0);
                if (ready.Value && tableItem != null && tableItem.m_lisForbidRandSwitchFishType.Contains(ready.Key.iFishType))
                {
                    continue;
                }
                CreateFish(ready.Key);
            }
            for (int i = 0; i < m_lisSpeFishCreate.Count; i++)
            {
                if (m_lisSpeFishCreate[i].iCreateFrame <= m_iNowFrameIndex)
                {
                    CreateFish(m_lisSpeFishCreate[i]);
                    m_lisSpeFishCreate.RemoveAt(i);
                    i--;
                }
            }
        }

        private void CreateFish(LogicSpeFishCreateInfo createInfo)
        {
            int iNowFrameIndex = Math.Max(0, m_iNowFrameIndex - createInfo.iCreateFrame);
            if (createInfo.iFishType == GROUP_FISH_TYPE)
            {
                List<FishGeneralInfo> lisSub = FishScriptUtil.GetScript(createInfo.iTrackOrScript);
                for (int i = 0; i < lisSub.Count; i++)
                {
                    FishGeneralInfo sub = lisSub[i];
                    FishGeneralInfo info = new FishGeneralInfo();
                    info.iMainID = createInfo.iFishMainID;
                    info.iSubID = sub.iSubID;
                    info.iFishType = sub.iFishType;
                    info.iTrackID = sub.iTrackID;
                    info.iXMov = sub.iXMov;
                    info.iYMov = sub.iYMov;
                    info.bGroupSubFish = sub.iSubID > 0;
                    info.bCycle = createInfo.bCycle;
                    info.bBigFish = BY_GameGlobalParam.IsBossFish(sub.iFishType);
                    info.iNowFrameIndex = iNowFrameIndex;
                    AddFish(info);
                }
                return;
            }

            FishGeneralInfo fishInfo = new FishGeneralInfo();
            fishInfo.iMainID = createInfo.iFishMainID;
            fishInfo.iSubID = 0;
            fishInfo.iFishType = createInfo.iFishType;
            fishInfo.iTrackID = createInfo.iTrackOrScript;
            fishInfo.bCycle = createInfo.bCycle;
            fishInfo.bGroupSubFish = false;
            fishInfo.bBigFish = BY_GameGlobalParam.IsBossFish(createInfo.iFishType);
            fishInfo.iNowFrameIndex = iNowFrameIndex;
            AddFish(fishInfo);
        }

        /// <summary>
        /// Each fish (main id, sub id) is sent in once per level.
        /// </summary>
        private void AddFish(FishGeneralInfo info)
        {
            for (int i = 0; i < m_lisEnterMainIDs.Count && i < m_lisEnterSubIDs.Count; i++)
            {
                if (m_lisEnterMainIDs[i] == info.iMainID && m_lisEnterSubIDs[i] == info.iSubID)
                {
                    return;
                }
            }
            m_lisEnterMainIDs.Add(info.iMainID);
            m_lisEnterSubIDs.Add(info.iSubID);

            if (BY_GameGlobalParam.IsBossFish(info.iFishType))
            {
                string strKey = (GDUtil.globalParams as BY_GameGlobalParam).m_strFishChildKey;
                InsideMsgUtil.SendInsideMsg("addGaintFish", info.iFishType, strKey);
                InsideMsgUtil.SendInsideMsg("addBossFish", info.iFishType, strKey);
            }
            m_fishContain.AddFish(info);
        }
    }
}
