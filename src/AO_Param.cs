/*
 * Holds the static gun, energy and skill settings from the game config, plus player progress such
 * as strengthen levels, and derives combat values from them. ParseConfig must run before the
 * getters. Each getter combines a config base with strengthen bonuses looked up by that type's
 * level in lvArr_Strengthen. ChangeTiLi is the path for changing the energy value and keeps the
 * AO_TiLi display and restore timer in step.
 */
using System;
using System.Collections.Generic;
using PokerTiLi;
using PokerData;

public class AO_Param
{
    /// <summary>
    /// One level per strengthen type; the slot is the type's integer value minus one.
    /// </summary>
    public static int[] lvArr_Strengthen = new int[6] { 0, 0, 0, 0, 0, 0 };

    public static int skillWashSpendDiamond = 50;

    const string TAG = "AO_Param ";

    static int gunInitAtk;

    public static int gunHpMax;
    public static int[] passCustomStarArr;

    static float gunSendTime;

    public static int[] exchageRateArr; //兑换子弹的比例

    public static List<int> customStarList = new List<int>();

    static float violentAddGunAtkPer; //暴怒模式增加的攻击力比例

    public static int angerValueMax; //怒气上限

    public static int tiliLimitMax;//最大上限
    public static int tiliRestoreTime;//触发显示时间 ms
    public static int tiliResstorePoint;//体力不满时恢复点数
    public static Happy_BuYu.GlobalVO.AO_Skill skill_frozen; //冰冻技能
    public static Happy_BuYu.GlobalVO.AO_Skill skill_lock; //锁定技能
    public static Happy_BuYu.GlobalVO.AO_Skill skill_more;
    public static Happy_BuYu.GlobalVO.AO_Skill skill_violent;

    public static int[] pointXArr;
    public static int[] pointYArr;

    public static int bean_Cur;// 药丸数量
    public static int tiliValueCur;//当前的>> 氩气(体力)  数量
    public static int passMaxCustomNum;//上一次过关的数量

    public static long tiliTime;
    public static int skillPoint;//技能点

    public static void ParseConfig(Happy_BuYu.Data.BY_ConfGameData data)
    {

        gunInitAtk = data.AO_gunInitAtk;
        gunHpMax = data.AO_gunHp;
        passCustomStarArr = Sdk.Tools.splitStrToIntArr(data.AO_passCustomStar, ",", false);
        gunSendTime = data.AO_gunSendTime;
        exchageRateArr = Sdk.Tools.splitStrToIntArr(data.AO_exchangerate, ",", false);
        violentAddGunAtkPer = data.AO_violentAddGunAtkPer;
        angerValueMax = data.AO_angerValueMax;

        AO_Param.tiliLimitMax = data.AO_energyLimitMax;
        AO_Param.tiliRestoreTime = data.AO_energyRestoreTime;
        AO_Param.tiliResstorePoint = data.AO_energyResstorePoint;

        AO_Param.pointXArr = Sdk.Tools.splitStrToIntArr(data.AO_pointXArrStr, ",", false);
        AO_Param.pointYArr = Sdk.Tools.splitStrToIntArr(data.AO_pointYArrStr, ",", false);
    }

    public static int GetPassCustomStarCount()
    {
        int starCount = 1;
        // Needs at least two thresholds, highest first: with [80,50], a gunHp of 60 earns 2 stars
        // and anything under 50 earns 1.
        if (AO_GameMain.self.gunHp >= passCustomStarArr[0])
        {
            starCount = 3;
        }
        else if (AO_GameMain.self.gunHp >= passCustomStarArr[1])
        {
            starCount = 2;
        }
        return starCount;
    }


    /// <summary>
    /// 获取炮弹 攻击值
    /// </summary>
    /// <param name="isViolent"></param>
    /// <returns></returns>
    public static int GetGunAtkValue(bool isViolent)
    {
		int atkValue = gunInitAtk;

        if (isViolent)
        {
			// violentAddGunAtkPer is a fraction: a base of 100 with 0.5 gives 150.
			atkValue = gunInitAtk + (int)(gunInitAtk * violentAddGunAtkPer);
        }


		Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen upType = Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen.Type_1;

		atkValue += (int)Happy_BuYu.GlobalVO.AO_StrengthenDataConf.GetAddValue_AO_Strengthen(upType, lvArr_Strengthen[(int)upType - 1]);

		upType = Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen.Type_5;
		// The Type_5 value is a percent chance, scaled to the 1..9999 range of Random.Range, whose
		// integer upper bound is exclusive. A value of 10 becomes 1000 and triggers when n is 1000
		// or less, about one shot in ten.
		float v5 = Happy_BuYu.GlobalVO.AO_StrengthenDataConf.GetAddValue_AO_Strengthen(upType, lvArr_Strengthen[(int)upType - 1]) * 100f;
		int n = UnityEngine.Random.Range(1, 10000);
		float rAdd = 0;
		if (v5>= n)
		{
			rAdd=150;
		}

		upType = Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen.Type_6;
		float v6 = Happy_BuYu.GlobalVO.AO_StrengthenDataConf.GetAddValue_AO_Strengthen(upType, lvArr_Strengthen[(int)upType - 1]);

		// Type_6 adds to the multiplier percent, and scaling applies only above 100. Example:
		// attack 120, a chance hit (150) and a Type_6 value of 20 give 170 percent, so 120*170/100
		// = 204.
		rAdd += v6;
		if (rAdd>100)
		{
			atkValue=(int)(atkValue*rAdd/100f);
		}
        	

        return atkValue;
    }

    /// <summary>
    /// 获取发射的间隔时间
    /// </summary>
    /// <returns></returns>
    public static float GetFireIntervalTime()
    {
        float time = gunSendTime;

		Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen upType = Happy_BuYu.GlobalVO.AO_StrengthenData.Type_AO_Strengthen.Type_2;
		// The Type_2 value is subtracted in thousandths: gunSendTime 0.3 with a value of 50 gives
		// 0.25.
		time -= Happy_BuYu.GlobalVO.AO_StrengthenDataConf.GetAddValue_AO_Strengthen(upType, lvArr_Strengthen[(int)upType - 1])/1000f;       

		return time;
    }

    /// <summary>
    /// 改变体力值
    /// </summary>
    public static void ChangeTiLi(int value, bool isLimit)
    {
        tiliValueCur += value;
        // Only gains are capped, and only when isLimit is true, so an uncapped gain can push the
        // value above tiliLimitMax.
        if (value > 0)
        {
            //增加精力
            if (tiliValueCur > tiliLimitMax && isLimit)
            {
                tiliValueCur = tiliLimitMax;
            }
        }
        else if (value < 0)
        {
            //减少精力
            if (tiliValueCur < 0)
            {
                tiliValueCur = 0;
            }

            //从满到不满需要重新计算
            if (AO_TiLi.self != null && tiliValueCur < tiliLimitMax && tiliValueCur - value >= tiliLimitMax)
            {
                AO_TiLi.self.StartTiLiTime();
            }
        }
        // The label is refreshed on every call, including a zero change.
        if (AO_TiLi.self != null)
        {
            AO_TiLi.self.SetTiLiUILabel();
        }
    }
}
