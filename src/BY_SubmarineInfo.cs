/*
 * Keeps one player's submarine state in static fields: the fight flag, a paid time window, today's
 * and total income, and five upgradeable property levels. A static constructor calls load on first
 * use, which reads every field from PlayerPrefs under keys suffixed with the user id from
 * BY_GlobalData. Each setter then calls save, which writes all fields back and flushes. Times are
 * kept as whole seconds since the fixed moment in g_dtTimeFlag, taken through _getNowTimeDif, so
 * end times and income moments fit in plain ints.
 */
using UnityEngine;
using System;

public class BY_SubmarineInfo
{
    public const int MAX_LEVEL = 10;

    //-----------------------
    private static bool g_bIsFight = false;

    private static int g_iIncomeToday = 0;
    private static int g_iIncomeTotal = 0;
    /// <summary>
    /// End of the paid window in seconds since g_dtTimeFlag; a value at or before the current
    /// offset means the window is over.
    /// </summary>
    private static int g_iRantEndTime = 0;  //End Time  
    /// <summary>
    /// Seconds since g_dtTimeFlag of the first income recorded on the current day; addIncome turns
    /// it back into a calendar date to decide whether to reset today's total.
    /// </summary>
    private static int g_iLastIncomeDay = 0;   //距g_dtTimeFlag的时间差

    /// <summary>
    /// Current level per PROPERTY_TYPE, used as the column index into g_iPropertyValue; load
    /// defaults each entry to 1.
    /// </summary>
    private static int[] g_iPropertyLevel = new int[5];
    /// <summary>
    /// One row per PROPERTY_TYPE value cast to int and one column per level index, so
    /// getProperty(type, 2) reads the third number in that type's row.
    /// </summary>
    private static int[][] g_iPropertyValue = new int[][]{
        new int[]{50, 45, 40, 35, 30, 25, 20, 15, 10, 5},
        new int[]{30, 60, 90, 120, 125, 130, 135, 140, 145, 150},
        new int[]{200, 210, 218, 223, 228, 233, 238, 243, 248, 253},
        new int[]{200, 210, 215, 220, 225, 230, 235, 240, 245, 250},
        new int[]{0, 5, 10, 15, 20, 25, 30, 35, 45, 50}
    };

    /// <summary>
    /// Indexed by level only: getPropertyUpgradeCost ignores its type argument, so every property
    /// costs the same at a given level.
    /// </summary>
    public static int[] UPGRADE_COST = new int[]{
        5, 10, 30, 80, 100, 500, 800, 1000, 1500, 2000, 2500, 3000
    };
    private static DateTime g_dtTimeFlag = new DateTime (2015, 8, 10, 0, 0, 0);
    //-----------------------

    static BY_SubmarineInfo(){
        // Runs once, on first access to the class, so the keys read belong to the user id set at
        // that moment; a later change of user needs an explicit load call.
        load();
    }

    public static bool isFight() {
        // An expired fight flag is cleared on read and persisted, so callers see false once the
        // paid window has ended.
        if (getLeftRantTime() <= 0 && g_bIsFight) {
            setIsFight (false);
        }
        return g_bIsFight;
    }
    
    public static void setIsFight(bool bFight) {
        g_bIsFight = bFight;
        save ();
    }

    public static int getPropertyUpgradeCost(PROPERTY_TYPE type, int iLevel) {
        return UPGRADE_COST[iLevel];
    }

    public static int getProperty(PROPERTY_TYPE type, int iLevel) {
        return g_iPropertyValue[(int)type][iLevel];
    }
    
    public static int getPropertyLevel(PROPERTY_TYPE type) {
        return g_iPropertyLevel[(int)type];
    }

    public static void setPropertyLevel(PROPERTY_TYPE type, int iLevel) {
        g_iPropertyLevel[(int)type] = iLevel;
        save ();
    }

    public static void addRantTimeLen(int iSeconds) {
        int p = _getNowTimeDif ();

        // An ended window restarts from now; a running one is extended. With now at 1000 and end
        // at 800, adding 3600 gives 4600; with end at 2000 it gives 5600.
        if (p > g_iRantEndTime) {
            g_iRantEndTime = p + iSeconds;
        } else {
            g_iRantEndTime += iSeconds;
        }
        save ();
    }

    public static int getLeftRantTime() {
        int p = _getNowTimeDif ();
        
        // Never negative: an ended window reports 0 instead of the overdue seconds.
        if (p > g_iRantEndTime) {
            return 0;
        } 
        return g_iRantEndTime - p;
    }

    public static int getBuyRantTimeLen() {
        return 3600;
    }

    public static int getBuyRantPrice() {
        return 20;
    }

    /// <summary>
    /// Sums each property's value at its current level, then divides by 3 with integer division.
    /// With every level at the load default of 1, the sum is 45+60+210+210+5 = 530, which gives
    /// 176.
    /// </summary>
    public static int getDamage() {
        int r = 0;
        for (int i = 0; i < 5; ++i) {
            r += g_iPropertyValue[i][g_iPropertyLevel[i]];
        }
        return r / 3;
    }

    public static int getIncomeToday() {
        return g_iIncomeToday;
    }

    public static int getIncomeTotal() {
        return g_iIncomeTotal;
    }

    public static void addIncome(int iGold) {
        DateTime f = g_dtTimeFlag.AddSeconds (g_iLastIncomeDay);
        DateTime d = DateTime.Now;

        // Compares the calendar dates of the stored income moment and now, in local time. Only a
        // change of date resets today's total, and the stored moment moves only then.
        if (f.Year == d.Year && f.Month == d.Month && f.Day == d.Day) {
            g_iIncomeToday += iGold;
        } else {
            g_iIncomeToday = iGold;
            g_iLastIncomeDay = (int)(d - g_dtTimeFlag).TotalSeconds;
        }

        g_iIncomeTotal += iGold;
        save ();
    }

    public static void load() {
        int uid = Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId;

        Debug.Log ("load config:" + uid);

        g_bIsFight = PlayerPrefs.GetInt ("g_bIsFight" + uid, 0) != 0;

        g_iIncomeToday = PlayerPrefs.GetInt ("g_iIncomeToday" + uid, 0);
        g_iIncomeTotal =  PlayerPrefs.GetInt ("g_iIncomeTotal" + uid, 0);
        g_iRantEndTime =  PlayerPrefs.GetInt ("g_iRantEndTime" + uid, 0);
        g_iLastIncomeDay =  PlayerPrefs.GetInt ("g_iLastIncomeDay" + uid, 0);

        for (int i = 0; i < 5; ++i) {
            g_iPropertyLevel [i] = PlayerPrefs.GetInt ("g_iPropertyLevel" + uid + "_" + i, 1);
        }
    }

    public static void save() {
        int uid = Happy_BuYu.GlobalVO.BY_GlobalData.m_iUserId;

        PlayerPrefs.SetInt ("g_bIsFight" + uid, g_bIsFight ? 1 : 0);
        
        PlayerPrefs.SetInt ("g_iIncomeToday" + uid, g_iIncomeToday);
        PlayerPrefs.SetInt ("g_iIncomeTotal" + uid, g_iIncomeTotal);
        PlayerPrefs.SetInt ("g_iRantEndTime" + uid, g_iRantEndTime);
        PlayerPrefs.SetInt ("g_iLastIncomeDay" + uid, g_iLastIncomeDay);
        
        for (int i = 0; i < 5; ++i) {
            PlayerPrefs.SetInt ("g_iPropertyLevel" + uid + "_" + i, g_iPropertyLevel[i]);
        }
        
        PlayerPrefs.Save ();
    }

    /// <summary>
    /// Whole seconds from g_dtTimeFlag to the local current time; the int cast truncates toward
    /// zero.
    /// </summary>
    private static int _getNowTimeDif() {
        return (int)(DateTime.Now - g_dtTimeFlag).TotalSeconds;
    }
}
