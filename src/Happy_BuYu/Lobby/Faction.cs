using System.Collections.Generic;
using System.Runtime.InteropServices;
using PokerCommon.Model.Msg;
using PokerUtil;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One club: what the club search reply (130) and the list replies tell about it, and for the
    /// player's own club (BY_GlobalData.club_Self) also its members, applicants and red packets.
    /// </summary>
    public class Faction
    {
        private const string TAG = "Faction ";

        /// <summary> Club id 0 in the own-club reply: the player is in no club </summary>
        private const int NO_CLUB = 0;

        public int id;
        public string name_Club = string.Empty;
        public int lv;
        public int memberCount;
        public int num_Flag;                // 旗子编号
        /// <summary>
        /// 0..2 free, minimum level, minimum gun bet; 3..5 the same without the leader's audit.
        /// </summary>
        public int joinType;
        public int lvlimit;                 // 入会等级/炮倍限制
        public string inNote = string.Empty;// 公告
        public int todayContribution;
        public int yesContribution;

        public string name_Admin = string.Empty;
        public int adminsex;
        public int adminvip;
        public string adminHeadUrl = string.Empty;

        /// <summary> Yesterday's red packets still to draw (amounts) </summary>
        public int[] yesPacket;
        /// <summary> Red packets drawn today, each {user id, amount} </summary>
        public int[][] readPacketRecordArr;
        /// <summary> Members who may draw a red packet today </summary>
        public int[] fireIDArr;

        public List<HomeBoy> homeboys = new List<HomeBoy>();
        public List<Propose> proposers = new List<Propose>();

        /// <summary>
        /// The record a club search reply fills: the player's own club record (kept with its
        /// members and applicants) when the id is the player's club, otherwise a new one.
        /// </summary>
        public static Faction CreateClub(int clubId)
        {
            if (clubId != BY_GlobalData.clubId_Self)
            {
                Faction club = new Faction();
                club.id = clubId;
                return club;
            }
            if (BY_GlobalData.club_Self == null || BY_GlobalData.club_Self.id != clubId)
            {
                BY_GlobalData.club_Self = new Faction();
                BY_GlobalData.club_Self.id = clubId;
            }
            return BY_GlobalData.club_Self;
        }

        #region 成员
        public void AddMember(HomeBoy homeBoy)
        {
            homeboys.Add(homeBoy);
        }

        public void RemoveMember(int userID)
        {
            homeboys.RemoveAll(m => m.userID == userID);
        }

        public void AddApplyBoy(Propose propose)
        {
            proposers.Add(propose);
        }

        public void RemoveApplyBoy(int userID)
        {
            proposers.RemoveAll(p => p.userID == userID);
        }
        #endregion

        #region 红包
        /// <summary>
        /// True when the player is among the members allowed to draw a red packet today.
        /// </summary>
        public bool isFire()
        {
            if (fireIDArr == null)
            {
                return false;
            }
            for (int i = 0; i < fireIDArr.Length; i++)
            {
                if (fireIDArr[i] == BY_GlobalData.m_iUserId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the player has drawn a red packet today.
        /// </summary>
        public bool isHavePacket()
        {
            if (readPacketRecordArr == null)
            {
                return false;
            }
            for (int i = 0; i < readPacketRecordArr.Length; i++)
            {
                if (readPacketRecordArr[i].Length > 0 && readPacketRecordArr[i][0] == BY_GlobalData.m_iUserId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The whole of yesterday's red packets: the ones left plus the ones drawn today.
        /// </summary>
        public int GetYesterdayRedPacketTotalMoney()
        {
            int total = 0;
            if (yesPacket != null)
            {
                for (int i = 0; i < yesPacket.Length; i++)
                {
                    total += yesPacket[i];
                }
            }
            if (readPacketRecordArr != null)
            {
                for (int i = 0; i < readPacketRecordArr.Length; i++)
                {
                    if (readPacketRecordArr[i].Length > 1)
                    {
                        total += readPacketRecordArr[i][1];
                    }
                }
            }
            return total;
        }
        #endregion

        #region 自己的俱乐部
        /// <summary>
        /// Asks which club the player is in (GD_Event_DefAll.Faction_UserOpti). The reply opens the
        /// club screen, or the club list when the player is in none.
        /// </summary>
        public static void SendMsg_GetSelfClub()
        {
            CPrint.printString(TAG + "SendMsg_GetSelfClub");
            MsgSend_GetSelfClub msg = new MsgSend_GetSelfClub();
            BY_LbHttpMsgReq.HttpSendMsg((byte)GD_Event_DefAll.Faction_UserOpti, msg);
        }

        public static void MsgResultDo(int msgType, byte[] pMsg)
        {
            if (pMsg == null || pMsg.Length <= 0)
            {
                CPrint.printWarning(TAG + "MsgResultDo() pMsg=" + pMsg);
                return;
            }
            int pos = 0;
            MsgResult_GetSelfClub msgResult = XConvert.ToObject<MsgResult_GetSelfClub>(pMsg, ref pos);
            CPrint.printString(TAG + "MsgResultDo() result=" + msgResult.iResult + ",clubID=" + msgResult.clubID + ",position=" + msgResult.position);
            if (msgResult.iResult != 0)
            {
                return;
            }
            if (msgResult.clubID == NO_CLUB)
            {
                BY_GlobalData.isAddClub = false;
                BY_GlobalData.clubId_Self = 0;
                UIManager.OpenUI("175", null, 0f, 0f);
                return;
            }
            BY_GlobalData.isAddClub = true;
            BY_GlobalData.clubId_Self = msgResult.clubID;
            BY_GlobalData.todayContribution = msgResult.todayContribution;
            BY_GlobalData.joinClubTime = Sdk.Tools.JavaTimeToUnityTime(msgResult.joinTime);
            // The club screen takes {club id, own contribution, position}.
            int[] data = new int[] { msgResult.clubID, msgResult.todayContribution, msgResult.position };
            UIManager.OpenUI("174", data, 0f, 0f);
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgSend_GetSelfClub
        {
            public LBMsgHeadDef msgHead = new LBMsgHeadDef();
        }

        [StructLayout(LayoutKind.Sequential)]
        public class MsgResult_GetSelfClub
        {
            public int iResult;
            public int clubID;              // 0: 没有加入俱乐部
            public int position;            // HomeBoy.HomeBoyPosition
            public int todayContribution;
            public long joinTime;           // 入会时间 (Java ms)
        }
        #endregion
    }
}
