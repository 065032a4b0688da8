/*
 * Holds the local player's room limits and counters as one sequential record. These cover fire and
 * move speed, shot caps, power, bet-upgrade costs, relief count, phone-award progress, total
 * top-up and match figures. The field order and widths define the byte layout, so reordering or
 * retyping any field moves every value after it.
 */
using System.Runtime.InteropServices;

namespace Happy_BuYu.Util
{
    /// <summary>
    /// Child-port limits and counters of the local player (EXTRA_INFO_RES 12).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class MyselfExtraRes
    {
        public byte cMsgType; // message id, written by BY_FishLogicDataPack
        public ushort usFireSpeed;
        public byte cMoveSpeed;
        public byte cShotMaxNum;
        public byte cShotMoveMaxSpeed;
        public uint uiPowerMax;
        public byte cBuyFrenzySecondMoney;
        public byte cBuyShoutSecondMoney;
        public uint uiCurPower;
        public ushort usCurMaxBetValue;
        public ushort usNextBetValue;
        public uint uiNextBetRedGem;
        public uint uiNextBetAwardGold;
        public byte cCanReliefCount;
        public byte cPhoneAwardStepCatched;
        public byte cPhoneAwardStepNeedCatch;
        public uint uiPhoneAwardPool;
        public uint uiTotalInfullNum;
        public uint uiMatchLeftShotNum;
        public uint uiMatchCurPoint;
        public uint uiMatchSignupCount;
        public uint uiMaxMatchPoint;
    }
}
