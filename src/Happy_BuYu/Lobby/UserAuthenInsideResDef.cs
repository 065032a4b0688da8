using System.Runtime.InteropServices;

namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// 2-1-2-1-2B 用户在线验证返回 (PokerEProtocol.LOGIN_LOADDATE): the player's lobby data;
    /// iPropNum PropInfoDef records and then iEquipmentNum EquipmentInfoDef records follow it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class UserAuthenInsideResDef
    {
        public int iResult;                     // 0 验证成功
        [MyAttribute(64)]
        public string szNickName;
        [MyAttribute(64)]
        public string szUserName;
        public int iGender;
        public int iMoney;
        public int iIntegral;                   // 钻石
        public int coupon;                      // 点券
        public uint iPokerMoney;
        public int iBuYuLevel;
        public int iBuYuExperience;
        public int iGunBetValue;                // 已解锁最大炮倍
        public int iBlood;
        public int iMaxBlood;
        public int iTotalInfullNum;             // 充值总额(分)
        public int iMonthCardRemainDays;
        public int iCenterServerID;             // 未结束的渔场, 0 无
        public int iEquipGunSeatId;
        public int iEquipFishSceneBg;           // 装备的渔场外观, 0 无
        public int iTodayFirstLogin;            // 1 当天第一次登录
        public int iContinousLoginDays;
        public int iLoginDay;                   // 新手礼包第几天
        public int iRegisterDays;               // 注册第几天 (1 the day of registering)
        public int iReceiveContinousLogin;
        public int iEverydayLoginDNum;
        [MyAttribute(7)]
        public byte[] cEverydayLoginDNumArr;
        public int iEverydayLoginCNum;
        [MyAttribute(7)]
        public byte[] cEverydayLoginCNumArr;
        public int iEverydayLoginGainTopAward;
        [MyAttribute(64)]
        public string szEverydayLoginTopTexName;
        public int iRemainReceiveTimes;         // 剩余救济次数
        public int iHavePresentCount;
        public int iHavePresentCountMax;
        public int iPropNum;
        public int iEquipmentNum;
    }
}
