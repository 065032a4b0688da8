using System;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;
using PokerCommon.Model.GlobalData;
using PokerCommon.Model.Msg;
using Utilities;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 大厅玩家数据. BY_LbMainCommand fills it from the authentication reply (27) and the prop and
    /// equipment reply (8); GDUtil keeps it under the "BY_Lobby" scene while the player fishes.
    /// Money kinds by number, as UI_Lb_Top counts them: 0 金币, 1 钻石, 2 点券; any other number
    /// is a prop id.
    /// </summary>
    public class BY_LbPlayerNode : FactoryPlayerNode
    {
        private const string TAG = "BY_LbPlayerNode ";

        /// <summary>
        /// Props whose presents count against havePresentCount_max. The list is empty, so the daily
        /// present cap holds back no prop.
        /// </summary>
        public static int[] havePresentCount_LimitArr = new int[0];

        #region 基本信息
        public string m_szNickName = string.Empty;
        public string m_szUserName = string.Empty;
        public int m_iGender;
        public int m_iBuYuLevel = 1;
        public int m_iBuYuExperience;
        /// <summary> 已解锁的最大炮倍 </summary>
        public int m_iGunBetValue;
        public int m_iBlood;
        public int m_iMaxBlood;
        /// <summary> 充值总额(分), VIP等级由它算出 </summary>
        public int m_iTotalInfullNum;
        public int m_iMonthCardRemainDays;
        /// <summary> 未结束的渔场服务器id, 0 无 </summary>
        public int m_iCenterServerID;
        /// <summary> 能否弹出退出窗口 </summary>
        public bool m_bCanCloseWindow;
        #endregion

        #region 登录奖励
        /// <summary> 1 当天第一次登录 </summary>
        public int m_iTodayFirstLogin;
        public int m_iContinousLoginDays;
        /// <summary> 新手起航礼包第几天 (1..3) </summary>
        public int loginDay = 1;
        public int m_iReceiveContinousLogin;
        public byte[] everydayLoginDNumArr = new byte[0];
        public byte[] everydayLoginCNumArr = new byte[0];
        public int everydayLoginGainTopAward;
        public string everydayLoginTopDownLoadTexName = string.Empty;
        #endregion

        #region 救济金
        public int m_iRemainReceiveTimes;
        public bool m_bCanReceiveRelief;
        #endregion

        #region 界面状态
        public bool m_bShowEffFirstCharge;
        public bool m_bShowChooseRoom;
        public bool m_bNewPack;
        public int m_iChosenRoomType;
        public int m_iGetPackageType;
        public int m_iAwardType;
        #endregion

        #region 装备
        /// <summary> 炮台, by uuid </summary>
        public Dictionary<uint, EquipmentInfoDef> m_dicEquipment = new Dictionary<uint, EquipmentInfoDef>();
        /// <summary> 渔场外观 (prop id above 2000) </summary>
        public List<EquipmentInfoDef> fishBgTexList = new List<EquipmentInfoDef>();
        public int m_iCurrentEquipUUID;
        public int m_iEquipGunSeatId;
        public int m_iGunSeatGuideId;
        private int m_iEquipFishSceneBgNum;
        /// <summary> Prop and equipment ids already seen by JudgeNewGoods. </summary>
        private List<int> m_lisKnownGoods = new List<int>();
        #endregion

        #region 赠送 / 分解 / 出售
        public int m_iPresentUserID;
        public int m_iPresentPropID;
        public uint m_iPresentUUID;
        public int m_iPresentPropNum;
        public int havePresentCount;
        public int havePresentCount_max;
        public int m_iDecomposeMaterialId;
        public int m_iSellGunSeatID;
        #endregion

        #region 锻造
        /// <summary> 下一锻造炮倍, -1 已满级 </summary>
        public int m_iNextWeaponLevel = -1;
        public int m_iNeedMaterial0;
        public int m_iNeedMaterial1;
        public int m_iNeedMaterial2;
        public int m_iNeedMaterial3;
        public int m_iSucNeedEssence;
        public int m_iUseEssence;
        #endregion

        /// <summary> 钻石 (the miner shop compares its prices with it). </summary>
        public int _m_iIntegral
        {
            get { return m_iIntegral; }
        }

        public string GetNickName()
        {
            string name = StringUtils.EraseZeroTail(m_szNickName);
            if (name == string.Empty)
            {
                return m_szUserName;
            }
            return name;
        }

        #region 金钱与道具
        /// <summary>
        /// Sets one kind to a value: 0 金币, 1 钻石, 2 点券, otherwise the count of that prop.
        /// </summary>
        public void SetMoneyOrPropEtc(int iType, int iNum)
        {
            if (iType == 0)
            {
                m_iMoney = iNum;
            }
            else if (iType == 1)
            {
                m_iIntegral = iNum;
            }
            else if (iType == 2)
            {
                coupon = iNum;
            }
            else
            {
                AddProp(iType, iNum - GetPropNum(iType));
            }
        }

        /// <summary>
        /// Adds iNum (negative to take off) to one kind, not below 0. With bRefreshTop the lobby top
        /// bar counts the change too.
        /// </summary>
        public void AddMoneyOrPropEtc(int iType, int iNum, bool bRefreshTop = false)
        {
            if (iType == 0)
            {
                m_iMoney = Math.Max(0, m_iMoney + iNum);
            }
            else if (iType == 1)
            {
                m_iIntegral = Math.Max(0, m_iIntegral + iNum);
            }
            else if (iType == 2)
            {
                coupon = Math.Max(0, coupon + iNum);
            }
            else if (iNum >= 0)
            {
                AddProp(iType, iNum);
            }
            else
            {
                UseProp(iType, -iNum);
            }

            if (bRefreshTop && UI_Lb_Top.self != null)
            {
                UI_Lb_Top.self.AddMoneyEtc(iType, iNum);
            }
        }

        public void ClearUserProp()
        {
            m_dicUserProp.Clear();
        }

        /// <summary>
        /// Replaces the props with the records of a reply.
        /// </summary>
        public void LoadUserProp(List<PropInfoDef> lisProp)
        {
            ClearUserProp();
            for (int i = 0; i < lisProp.Count; i++)
            {
                m_dicUserProp[lisProp[i].iPropID] = lisProp[i];
            }
        }
        #endregion

        #region 装备
        public void ClearEquipmentInfo()
        {
            m_dicEquipment.Clear();
            fishBgTexList.Clear();
        }

        /// <summary>
        /// A fish scene skin (prop id above 2000) goes to fishBgTexList, where an equipped one also
        /// becomes the equipped skin; a cannon goes to m_dicEquipment by uuid.
        /// </summary>
        public void AddEquipmentInfo(EquipmentInfoDef info)
        {
            if (info.iPropID > 2000)
            {
                fishBgTexList.Add(info);
                if (info.iIsEquiped == 1)
                {
                    m_iEquipFishSceneBgNum = info.iPropID;
                }
                return;
            }
            m_dicEquipment[(uint)info.iUUID] = info;
        }

        public bool IsEquiped(uint iUUID)
        {
            EquipmentInfoDef info;
            return m_dicEquipment.TryGetValue(iUUID, out info) && info.iIsEquiped == 1;
        }

        /// <summary>
        /// Equips the cannon with this uuid locally; every other cannon is taken off.
        /// </summary>
        public void LoadEquipment(uint iUUID)
        {
            if (!m_dicEquipment.ContainsKey(iUUID))
            {
                CPrint.printError(TAG + "LoadEquipment() 无此装备 uuid=" + iUUID);
                return;
            }
            foreach (KeyValuePair<uint, EquipmentInfoDef> pair in m_dicEquipment)
            {
                pair.Value.iIsEquiped = (pair.Key == iUUID) ? 1 : 0;
            }
            m_iCurrentEquipUUID = (int)iUUID;
        }

        /// <summary>
        /// Prop id of the cannon with this uuid, -1 when the player has none.
        /// </summary>
        public int GetEquipmentID(uint iUUID)
        {
            EquipmentInfoDef info;
            if (m_dicEquipment.TryGetValue(iUUID, out info))
            {
                return info.iPropID;
            }
            return -1;
        }

        /// <summary> 装备的渔场外观 prop id, 0 无 </summary>
        public int GetEquipFishSceneBgNum()
        {
            return m_iEquipFishSceneBgNum;
        }

        public void SetEquipFishSceneBgNum(int iPropID)
        {
            m_iEquipFishSceneBgNum = iPropID;
            for (int i = 0; i < fishBgTexList.Count; i++)
            {
                fishBgTexList[i].iIsEquiped = (fishBgTexList[i].iPropID == iPropID) ? 1 : 0;
            }
        }

        /// <summary> The owned skin with this prop id, null when not owned. </summary>
        public EquipmentInfoDef GetFishBgById(int iPropID)
        {
            for (int i = 0; i < fishBgTexList.Count; i++)
            {
                if (fishBgTexList[i].iPropID == iPropID)
                {
                    return fishBgTexList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 判断新装备: m_bNewPack is set when the player holds a prop, cannon or skin that the last
        /// judgement did not see. The first judgement only learns what is there.
        /// </summary>
        public void JudgeNewGoods()
        {
            List<int> lisGoods = new List<int>();
            foreach (PropInfoDef prop in m_dicUserProp.Values)
            {
                if (prop.iPropNum > 0)
                {
                    lisGoods.Add(prop.iPropID);
                }
            }
            foreach (EquipmentInfoDef equip in m_dicEquipment.Values)
            {
                lisGoods.Add(equip.iPropID);
            }
            for (int i = 0; i < fishBgTexList.Count; i++)
            {
                lisGoods.Add(fishBgTexList[i].iPropID);
            }

            if (m_lisKnownGoods.Count > 0)
            {
                for (int i = 0; i < lisGoods.Count; i++)
                {
                    if (!m_lisKnownGoods.Contains(lisGoods[i]))
                    {
                        m_bNewPack = true;
                        break;
                    }
                }
            }
            m_lisKnownGoods = lisGoods;
        }
        #endregion

        /// <summary>
        /// 获取是否允许离开游戏提示: with no gold left the tip tells when the next relief can be
        /// taken; otherwise the plain exit question.
        /// </summary>
        public string GetLeaveGameTip()
        {
            string content = TextLib.GetText("alert_030");
            if (m_iMoney != 0)
            {
                return content;
            }

            if (m_iRemainReceiveTimes <= 0)
            {
                return TextLib.GetText("alert_270");
            }

            // Relief waits grow with each use (3 a day); timestamps are in seconds.
            int iSec = BY_OperationProfiles.GetReliefTimeIndex(3 - m_iRemainReceiveTimes + 1);
            long lastReliefTimestamp = BY_GlobalData.GetReliefTimestamp(BY_GlobalData.m_iUserId);
            long curTime = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond / 1000;
            if (lastReliefTimestamp != 0)
            {
                iSec -= (int)(curTime - lastReliefTimestamp);
            }
            if (iSec <= 0)
            {
                content = TextLib.GetText("alert_271");
            }
            else if (lastReliefTimestamp == 0)
            {
                content = TextLib.GetText("alert_272");
            }
            else
            {
                int iMin = iSec / 60 + 1;
                content = TextLib.GetText("alert_273", iMin.ToString() + "分钟就可以领取[fff000]免费金币[-]了，真的要现在离开游戏吗？");
            }
            return content;
        }
    }
}
