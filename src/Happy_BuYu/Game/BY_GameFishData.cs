/*
 * Keeps the client-side list of timed special statuses on each fish, keyed by a main ID and a sub
 * ID, and tells other code by inside message when a status appears or ends. Status notices from
 * the server arrive through AddFishSpeStatus and RemoveFishSpeStatus. Update counts durations down
 * on each 50 ms tick and drops expired statuses. GetSpeed and GetPause combine all active statuses
 * of a fish into one speed factor or one stop flag. Every add or remove message goes out on the
 * global parameters' fish child key, so those parameters must exist before any of these methods
 * run.
 */
using UnityEngine;
using System;
using PokerCommon.Util;
using System.Collections.Generic;
namespace Happy_BuYu.Game
{
    public class BY_GameFishData
    {
        private const String TAG = "BY_GameFishData ";

        public const String ADD_FISH_SPE_STATUS = "addFishSpeStatus";

        public const String REMOVE_FISH_SPE_STATUS = "removeFishSpeStatus";

        BY_GameGlobalParam globalParam;

        /// <summary>
        /// One entry per fish that has had a status. AddFishSpeStatus creates an entry only when no
        /// entry matches the main and sub ID pair, so each pair appears at most once. An entry can
        /// stay in the list with no statuses left, because RemoveFishSpeStatus and Update remove
        /// only statuses.
        /// </summary>
        private List<LogicFishInfo> m_lisLogicFishs = new List<LogicFishInfo>();

        public BY_GameFishData()
        {

        }

        public void AddFishSpeStatus(FishStatusAppearNoticeDef fishStatus)
        {
            // The global parameters are looked up on the first call and then cached. Update caches
            // them the same way.
            if (globalParam == null)
            {
                globalParam = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            }
            LogicFishSpeStatusInfo logicFishStatus = ResolveLogicStatus(fishStatus);
            //鱼特殊状态火炮塔处理
            //处理该鱼特殊状态的添加
            if (logicFishStatus.speStatus == BY_GameGlobalParam.FishSpeStatus.DEFENSE_FISH_STATUS)
            {//防御鱼
                // Defense, electric and violent statuses are dropped here. They are never stored,
                // never counted in speed or pause, and no add message is sent for them.
                return;
            }else if (logicFishStatus.speStatus == BY_GameGlobalParam.FishSpeStatus.ELECTRIC_FISH_STATUS)
            {//伏特鱼
                return;
            }
            else if (logicFishStatus.speStatus == BY_GameGlobalParam.FishSpeStatus.VIOLENT_FISH_STATUS)
            {//电鳗鱼
                return;
            }
            
            bool bOperate = false;//操作锁
            bool bAdd = false;
            // Finds the existing entry for this fish. When the fish already has this status,
            // LogicFishInfo.Add only refreshes its remaining time and returns false.
            for (int i = 0; i < m_lisLogicFishs.Count; i++)
            {
                if (m_lisLogicFishs[i].iMainID == logicFishStatus.iMainID && m_lisLogicFishs[i].iSubID == logicFishStatus.iSubID)
                {
                    bAdd = m_lisLogicFishs[i].Add(logicFishStatus);
                    bOperate = true;
                    break;
                }
            }
            // No entry was found, so the first status of this fish also creates its entry.
            if (!bOperate)
            {
                LogicFishInfo logicFish = new LogicFishInfo();
                logicFish.iMainID = logicFishStatus.iMainID;
                logicFish.iSubID = logicFishStatus.iSubID;
                bAdd = logicFish.Add(logicFishStatus);
                m_lisLogicFishs.Add(logicFish);
            }
            // The add message is sent only when the status is new to the fish, not when an
            // existing status had its duration refreshed.
            if (bAdd)
            {
                InsideMsgUtil.SendInsideMsg(ADD_FISH_SPE_STATUS, new object[] { logicFishStatus.iMainID, logicFishStatus.iSubID, logicFishStatus.speStatus }, globalParam.m_strFishChildKey);
            }
        }

        /// <summary>
        /// Removes one named status from one fish. It does nothing when the fish or the status is
        /// not found, and no message is sent in that case.
        /// </summary>
        public void RemoveFishSpeStatus(FishStatusDisappearNoticeDef disappearNotice)
        {
            BY_GameGlobalParam globalParam = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            int i_fishMainID = (int)disappearNotice.iMainID;
            int i_fishSubID = (int)disappearNotice.cSubID;
            BY_GameGlobalParam.FishSpeStatus spe_status = (BY_GameGlobalParam.FishSpeStatus)disappearNotice.cRemoveFishSpeStatus;

            for (int i = 0; i < m_lisLogicFishs.Count; i++)
            {
                if (m_lisLogicFishs[i].iMainID == i_fishMainID && m_lisLogicFishs[i].iSubID == i_fishSubID)
                {
                    for (int index = 0; index < m_lisLogicFishs[i].m_lisLogicFishStatus.Count; index++)
                    {
                        if (m_lisLogicFishs[i].m_lisLogicFishStatus[index].speStatus == spe_status)
                        {
                            // LogicFishInfo.Add keeps at most one status of each kind per fish, so
                            // removing the first match removes that status completely.
                            m_lisLogicFishs[i].m_lisLogicFishStatus.RemoveAt(index);
                            InsideMsgUtil.SendInsideMsg(REMOVE_FISH_SPE_STATUS, new object[] { i_fishMainID, i_fishSubID, spe_status }, globalParam.m_strFishChildKey);
                            return;
                        }
                    }
                    return;
                }
            }
            
        }

        /// <summary>
        /// Sends a remove message for each status the fish still has, then deletes its entry. The
        /// list is left untouched when the fish has no entry.
        /// </summary>
        public void RemoveFishAllSpeStatus(int iMainID, int iSubID)
        {
            BY_GameGlobalParam globalParam = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            int i_fishMainID = iMainID;
            int i_fishSubID = iSubID;
            for (int i = 0; i < m_lisLogicFishs.Count; i++)
            {
                if (m_lisLogicFishs[i].iMainID == i_fishMainID && m_lisLogicFishs[i].iSubID == i_fishSubID)
                {

                    for (int index = 0; index < m_lisLogicFishs[i].m_lisLogicFishStatus.Count; index++)
                    {
                        LogicFishSpeStatusInfo cLogicFishSpeStatus = m_lisLogicFishs[i].m_lisLogicFishStatus[index];
                        InsideMsgUtil.SendInsideMsg(REMOVE_FISH_SPE_STATUS, new object[] { cLogicFishSpeStatus.iMainID, cLogicFishSpeStatus.iSubID, cLogicFishSpeStatus.speStatus }, globalParam.m_strFishChildKey);
                    }
                    m_lisLogicFishs.RemoveAt(i);
                    break;
                }
            }
        }

        public void RemoveAllFish()
        {
            BY_GameGlobalParam globalParam = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            // Each remaining status gets its own remove message before the whole list is cleared.
            for (int i = 0; i < m_lisLogicFishs.Count; i++)
            {
                for (int index = 0; index < m_lisLogicFishs[i].m_lisLogicFishStatus.Count; index++)
                {
                    LogicFishSpeStatusInfo cLogicFishSpeStatus = m_lisLogicFishs[i].m_lisLogicFishStatus[index];
                    InsideMsgUtil.SendInsideMsg(REMOVE_FISH_SPE_STATUS, new object[] { cLogicFishSpeStatus.iMainID, cLogicFishSpeStatus.iSubID, cLogicFishSpeStatus.speStatus }, globalParam.m_strFishChildKey);
                }
            }
            m_lisLogicFishs.Clear();
        }

        //每隔50ms调用更新鱼的状态
        public void Update()
        {
            // Each call counts as one tick. Durations are stored in ticks at 20 per second, which
            // matches the 50 ms call interval given above.
            if (globalParam == null)
            {
                globalParam = PokerCommon.Util.GDUtil.globalParams as BY_GameGlobalParam;
            }
            for (int i = 0; i < m_lisLogicFishs.Count; i++)
            {
                LogicFishInfo cLogicFishInfo = m_lisLogicFishs[i];
                for (int index = 0; index < cLogicFishInfo.m_lisLogicFishStatus.Count; index++)
                {
                    LogicFishSpeStatusInfo cLogicFishSenStatus = cLogicFishInfo.m_lisLogicFishStatus[index];
                    // Show statuses are never counted down, so they end only through a remove
                    // call.
                    if (cLogicFishSenStatus.speStatus == BY_GameGlobalParam.FishSpeStatus.Show_Fish_STATUS) continue;
                    cLogicFishSenStatus.iContinueTime--;
                    if (cLogicFishSenStatus.iContinueTime <= 0)
                    {
                        InsideMsgUtil.SendInsideMsg(REMOVE_FISH_SPE_STATUS, new object[] { cLogicFishSenStatus.iMainID, cLogicFishSenStatus.iSubID, cLogicFishSenStatus.speStatus }, globalParam.m_strFishChildKey);
                        cLogicFishInfo.m_lisLogicFishStatus.RemoveAt(index);
                        // Steps the index back after RemoveAt so the status that moved into this
                        // slot is not skipped.
                        index--;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the speed factor for one fish. A fish with no entry gets 1, because CompeteSpeed
        /// returns 1 for a null list.
        /// </summary>
        public float GetSpeed(int iMainID, int iSubID)
        {
            List<LogicFishSpeStatusInfo> pLogicFishSpeStatusList = null;
            for (int i = 0; i < m_lisLogicFishs.Count; i++)
            {
                if (m_lisLogicFishs[i].iMainID == iMainID && m_lisLogicFishs[i].iSubID == iSubID)
                {
                    pLogicFishSpeStatusList = m_lisLogicFishs[i].m_lisLogicFishStatus;
                    break;
                }
            }
            return CompeteSpeed(pLogicFishSpeStatusList);
        }

        /// <summary>
        /// Builds the speed of every fish with this main ID, keyed by sub ID. Dictionary.Add cannot
        /// meet a duplicate key, because each main and sub ID pair has only one entry.
        /// </summary>
        public Dictionary<int, float> GetSpeed(int iMainID)
        {
            Dictionary<int, float> dicSpeFishSpeed = new Dictionary<int, float>();
            for (int i = 0; i < m_lisLogicFishs.Count; i++)
            {
                if (m_lisLogicFishs[i].iMainID == iMainID)
                {
                    dicSpeFishSpeed.Add(m_lisLogicFishs[i].iSubID, CompeteSpeed(m_lisLogicFishs[i].m_lisLogicFishStatus));
                }
            }
            return dicSpeFishSpeed;
        }

        /// <summary>
        /// Returns true only when the fish has an entry with at least one stopping status.
        /// </summary>
        public bool GetPause(int iMainID, int iSubID)
        {
            List<LogicFishSpeStatusInfo> pLogicFishSpeStatusList = null;
            for (int i = 0; i < m_lisLogicFishs.Count; i++)
            {
                if (m_lisLogicFishs[i].iMainID == iMainID && m_lisLogicFishs[i].iSubID == iSubID)
                {
                    pLogicFishSpeStatusList = m_lisLogicFishs[i].m_lisLogicFishStatus;
                    break;
                }
            }
            return CompetePause(pLogicFishSpeStatusList);
        }

        public Dictionary<int, bool> GetPause(int iMainID)
        {
            Dictionary<int, bool> dicSpeFishPause = new Dictionary<int, bool>();
            for (int i = 0; i < m_lisLogicFishs.Count; i++)
            {
                if (m_lisLogicFishs[i].iMainID == iMainID)
                {
                    dicSpeFishPause.Add(m_lisLogicFishs[i].iSubID, CompetePause(m_lisLogicFishs[i].m_lisLogicFishStatus));
                }
            }
            return dicSpeFishPause;

        }
        /// <summary>
        /// Unpacks a status-appear notice into a new status record, using the bit fields worked out
        /// below.
        /// </summary>
        private LogicFishSpeStatusInfo ResolveLogicStatus(FishStatusAppearNoticeDef fishStatus)
        {
            LogicFishSpeStatusInfo spe_status_info = new LogicFishSpeStatusInfo();
            spe_status_info.iMainID = (int)fishStatus.iMainID;
            spe_status_info.iSubID = (int)fishStatus.cSubID;

            // The top bit of the duration byte picks the unit, and the low 7 bits hold the amount.
            // For example, 0x05 gives 5 × 20 = 100 ticks, which is 5 s. 0x85 gives 5 × 60 × 20 =
            // 6000 ticks, which is 5 minutes.
            int i_time_status = fishStatus.cContinuedTime >> 7;
            if (i_time_status == 0)
            {//单位：秒
                spe_status_info.iContinueTime = ((int)fishStatus.cContinuedTime & 0x7F) * 20;
            }
            else
            {//单位：分
                spe_status_info.iContinueTime = ((int)fishStatus.cContinuedTime & 0x7F) * 60 * 20;
            }

            // iExtraData layout: bits 25 and up hold the status kind, and bit 24 is the stop flag.
            // Bits 21–23 hold the slow count, bits 18–20 the fast count, and bit 17 the
            // bullet-immune flag.
            spe_status_info.speStatus = (BY_GameGlobalParam.FishSpeStatus)(int)(fishStatus.iExtraData >> 25);
            if ((((int)fishStatus.iExtraData >> 24) & 0x01) == 1)
            {
                spe_status_info.bStop = true;
            }
            else
            {
                spe_status_info.bStop = false;
            }
            // Each 3-bit count ranges from 0 to 7.
            spe_status_info.iSlowTimes = ((int)fishStatus.iExtraData >> 21) & 0x07;
            spe_status_info.iFastTimes = ((int)fishStatus.iExtraData >> 18) & 0x07;
            if ((((int)fishStatus.iExtraData >> 17) & 0x01) == 1)
            {
                spe_status_info.bImmuneBullet = true;
            }
            else
            {
                spe_status_info.bImmuneBullet = false;
            }
            return spe_status_info;
        }

        //速率竞争相互抵消之后"-向量和" 为最终效果
        private float CompeteSpeed(List<LogicFishSpeStatusInfo> logicFishSpeStatus)
        {
            // A null list means the fish has no entry, so its speed is left unchanged at factor 1.
            if (logicFishSpeStatus == null)
            {
                return 1f;
            }
            else
            {
                int iAccelerateTime = 0;
                int iDecelerateTime = 0;

                //对鱼受到的状态进行竞争
                for (int i = 0; i < logicFishSpeStatus.Count; i++)
                {
                    iAccelerateTime += logicFishSpeStatus[i].iFastTimes;
                    iDecelerateTime += logicFishSpeStatus[i].iSlowTimes;
                }
                // All fast counts and all slow counts are summed and then offset against each
                // other. For example, fast 3 and slow 1 give a power of 2, so the speed is 3×.
                // Fast 0 and slow 2 give a power of −2, so the speed is 1/3.
                int iPower = iAccelerateTime - iDecelerateTime;
                if (iPower > 0)
                {
                    return 1 + iPower;
                }
                else if (iPower < 0)
                {
                    return 1f / (0 - iPower + 1);
                }
                else
                {
                    return 1f;
                }
            }
        }

        //停顿竞争只要有暂停效果
        private bool CompetePause(List<LogicFishSpeStatusInfo> logicFishSpeStatus)
        {
            if (logicFishSpeStatus == null)
            {
                return false;
            }
            else
            {
                // Any single status with the stop flag set pauses the fish, whatever its speed
                // statuses are.
                for (int i = 0; i < logicFishSpeStatus.Count; i++)
                {
                    if (logicFishSpeStatus[i].bStop == true)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

		//鱼的某个状态是否已经存在
		public bool FishIsHaveSpeState(BY_FishBase  fish,BY_GameGlobalParam.FishSpeStatus speStatus)
		{
			// Matches the fish by the main and sub IDs it carries, and answers whether it
			// currently holds the given status kind.
			for(int i = 0;i < m_lisLogicFishs.Count;i++)
			{
				if(m_lisLogicFishs[i].iMainID == fish.m_iMainID && m_lisLogicFishs[i].iSubID == fish.m_iSubID)
				{
					for(int j = 0;j < m_lisLogicFishs[i].m_lisLogicFishStatus.Count;j++)
					{
						if(m_lisLogicFishs[i].m_lisLogicFishStatus[j].speStatus == speStatus)
						{
							return true;
						}
					}
				}
				
			}
			return false;
		}

        private BY_FishBase GetFishObj(int mainId, int subId)
        {
            List<BY_FishBase> lisFish = BY_FishContain.m_instance.m_lisFishs;
            for (int i = 0; i < lisFish.Count; i++)
            {
                if (lisFish[i].m_iMainID == mainId&&lisFish[i].m_iSubID==subId)
                {
                    return lisFish[i];
                }
            }
            return null;
        }


    }


    /// <summary>
    /// Holds the statuses of one fish identified by a main and sub ID pair. Its list keeps at most
    /// one status of each kind.
    /// </summary>
    public class LogicFishInfo
    {
        public int iMainID;

        public int iSubID;

        public List<LogicFishSpeStatusInfo> m_lisLogicFishStatus = new List<LogicFishSpeStatusInfo>();


        public LogicFishInfo()
        {

        }

        /// <summary>
        /// Returns true when the status kind is new to this fish. For a kind the fish already has,
        /// it returns false and only replaces that status's remaining time with the new one. The
        /// other fields of the existing record are not changed.
        /// </summary>
        public bool Add(LogicFishSpeStatusInfo logicFishStatus)
        {
            for (int i = 0; i < m_lisLogicFishStatus.Count; i++)
            {
                if (logicFishStatus.speStatus == m_lisLogicFishStatus[i].speStatus)
                {
                    m_lisLogicFishStatus[i].iContinueTime = logicFishStatus.iContinueTime;
                    return false;
                }
            }
            m_lisLogicFishStatus.Add(logicFishStatus);

            return true;
        }
    }


}
