/*
 * Stores item collection groups and munition exchange groups and answers lookups on them.
 * Collection groups live in a dictionary keyed by group id and are added with AddCollectAttri.
 * Munition groups live in a list indexed by position; AddMunitionAttri adds to it and
 * ClearMunitionAttri empties it. Each getter returns a fallback on a miss: null for a record, a
 * new empty list for id or count lists, and -1 for a reward type or value. CompareMunition orders
 * munition groups by how many item ids they need.
 */
using System;
using System.Collections.Generic;
using Happy_BuYu.Miner;
using Happy_BuYu.Data;

namespace Happy_BuYu.GlobalVO
{
public class BY_CollectProfiles
{

    private static Utilities.ConfFileReader m_pFileCollectInfo = new Utilities.ConfFileReader();//道具收集配置文件
    /// <summary>
    /// Keyed by m_iCollectGroupID. AddCollectAttri uses Dictionary.Add, so a duplicate id throws
    /// ArgumentException.
    /// </summary>
    private static Dictionary<int, CollectAttribute> m_dicCollectAttri = new Dictionary<int, CollectAttribute>();
    /// <summary>
    /// Public and indexed by position: the munition getters treat their argument as a list index,
    /// not as m_iTaskID.
    /// </summary>
    public static List<MunitionAttribute> m_listMunitionAttri = new List<MunitionAttribute>();
    public static int m_iNextRefreshTime = 0;

    /// <summary>
    /// 获取道具收集组属性
    /// </summary>
    /// <param name="iCollectGroupID">道具组id</param>
    /// <returns>道具收集组属性</returns>
    public static CollectAttribute GetCollectAttri(int iCollectGroupID)
    {
        if (m_dicCollectAttri.ContainsKey(iCollectGroupID))
        {
            return m_dicCollectAttri[iCollectGroupID];
        }
        return null;
    }
    /// <summary>
    /// 获取道具收集组总数量
    /// </summary>
    /// <returns></returns>
    public static int GetCollectGroupNum()
    {
        return m_dicCollectAttri.Count;
    }
    /// <summary>
    /// 获取道具收集组所含的道具id组
    /// </summary>
    /// <param name="iCollectGroupID">道具组id</param>
    /// <returns>道具组所含的道具id组</returns>
    public static List<int> GetPropID(int iCollectGroupID)
    {
        if (m_dicCollectAttri.ContainsKey(iCollectGroupID))
        {
            // Returns the stored list itself, so a caller's changes alter the group; only a miss
            // builds a new list. GetPropNum behaves the same way.
            return m_dicCollectAttri[iCollectGroupID].m_listPropID;
        }
        return new List<int>();
    }
    /// <summary>
    /// 获取道具组所含的道具数量组
    /// </summary>
    /// <param name="iCollectGroupID">道具组id</param>
    /// <returns>道具组所含的道具数量组</returns>
    public static List<int> GetPropNum(int iCollectGroupID)
    {
        if (m_dicCollectAttri.ContainsKey(iCollectGroupID))
        {
            return m_dicCollectAttri[iCollectGroupID].m_listPropNum;
        }
        return new List<int>();
    }
    /// <summary>
    /// 获取道具组奖励类型
    /// </summary>
    /// <param name="iCollectGroupID">道具组id</param>
    /// <returns>道具组奖励类型</returns>
    public static int GetRewardType(int iCollectGroupID)
    {
        if (m_dicCollectAttri.ContainsKey(iCollectGroupID))
        {
            return m_dicCollectAttri[iCollectGroupID].m_iRewardType;
        }
        return -1;
    }
    /// <summary>
    /// 获取道具组奖励值
    /// </summary>
    /// <param name="iCollectGroupID">道具组id</param>
    /// <returns>道具组奖励值</returns>
    public static int GetRewardValue(int iCollectGroupID)
    {
        if (m_dicCollectAttri.ContainsKey(iCollectGroupID))
        {
            return m_dicCollectAttri[iCollectGroupID].m_iRewardValue;
        }
        return -1;
    }

    /// <summary>
    /// 获取弹药兑换属性
    /// </summary>
    /// <param name="iCollectGroupID">弹药组id</param>
    /// <returns>弹药兑换属性</returns>
    public static MunitionAttribute GetMunitionAttri(int iCollectGroupID)
    {
        // Callers must pass a non-negative index. Only the upper bound is checked, so a negative
        // value reaches the list indexer, which throws ArgumentOutOfRangeException; the munition
        // getters below follow the same rule.
        if (iCollectGroupID < m_listMunitionAttri.Count)
        {
            return m_listMunitionAttri[iCollectGroupID];
        }
        return null;
    }
    /// <summary>
    /// 获取弹药组总数量
    /// </summary>
    /// <returns></returns>
    public static int GetMunitionGroupNum()
    {
        return m_listMunitionAttri.Count;
    }
    /// <summary>
    /// 获取弹药组所含的道具id组
    /// </summary>
    /// <param name="iCollectGroupID">弹药组id</param>
    /// <returns>弹药组所含的道具id组</returns>
    public static List<int> GetMunitionPropID(int iCollectGroupID)
    {
        if (iCollectGroupID < m_listMunitionAttri.Count)
        {
            return m_listMunitionAttri[iCollectGroupID].m_listPropID;
        }
        return new List<int>();
    }
    /// <summary>
    /// 获取弹药组所含的道具数量组
    /// </summary>
    /// <param name="iCollectGroupID">弹药组id</param>
    /// <returns>弹药组所含的道具数量组</returns>
    public static List<int> GetMunitionPropNum(int iCollectGroupID)
    {
        if (iCollectGroupID < m_listMunitionAttri.Count)
        {
            return m_listMunitionAttri[iCollectGroupID].m_listPropNum;
        }
        return new List<int>();
    }
    /// <summary>
    /// 获取弹药组奖励类型
    /// </summary>
    /// <param name="iCollectGroupID">弹药组id</param>
    /// <returns>弹药组奖励类型</returns>
    public static int GetMunitionRewardType(int iCollectGroupID)
    {
        if (iCollectGroupID < m_listMunitionAttri.Count)
        {
            return m_listMunitionAttri[iCollectGroupID].m_iRewardType;
        }
        return -1;
    }
    /// <summary>
    /// 获取弹药组奖励值
    /// </summary>
    /// <param name="iCollectGroupID">弹药组id</param>
    /// <returns>弹药组奖励值</returns>
    public static int GetMunitionRewardValue(int iCollectGroupID)
    {
        if (iCollectGroupID < m_listMunitionAttri.Count)
        {
            return m_listMunitionAttri[iCollectGroupID].m_iRewardValue;
        }
        return -1;
    }
    /// <summary>
    /// 插入收集组属性
    /// </summary>
    /// <param name="collectAttri"></param>
    public static void AddCollectAttri(CollectAttribute collectAttri)
    {
        m_dicCollectAttri.Add(collectAttri.m_iCollectGroupID, collectAttri);
    }
    /// <summary>
    /// 插入弹药组属性
    /// </summary>
    /// <param name="munitionAttri"></param>
    public static void AddMunitionAttri(MunitionAttribute munitionAttri)
    {
        // Appends in call order, which fixes each entry's index for the getters; sorting with
        // CompareMunition changes those indexes.
        m_listMunitionAttri.Add(munitionAttri);
    }
    /// <summary>
    /// 清除弹药组属性
    /// </summary>
    public static void ClearMunitionAttri()
    {
        m_listMunitionAttri.Clear();
    }
    public static int CompareMunition(MunitionAttribute x, MunitionAttribute y)
    {
        // Sorts in ascending order of the number of required item ids. It never returns 0, so two
        // groups with equal counts each compare as greater than the other, and their order after a
        // sort is not fixed.
        if (x.m_listPropID.Count < y.m_listPropID.Count)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }
}
/// <summary>
/// 道具收集组属性
/// </summary>
public class CollectAttribute
{
    public int m_iCollectGroupID;//道具任务组编号
    /// <summary>
    /// Parallel to m_listPropNum: the count at index i belongs to the id at index i.
    /// </summary>
    public List<int> m_listPropID = new List<int>();//道具列表
    public List<int> m_listPropNum = new List<int>();//每个道具需要数量
    public int m_iRewardType;//道具任务组奖励类型
    public int m_iRewardValue;//道具任务组奖励值
}

/// <summary>
/// 弹药道具属性
/// </summary>
public class MunitionAttribute
{
    public int m_iTaskID;//道具任务组编号
    public int m_iPropID;//兑换道具编号
    public List<int> m_listPropID = new List<int>();//多个道具并列id
    public List<int> m_listPropNum = new List<int>();//多个道具并列数量
    public int m_iRewardType;//道具任务奖励类型
    public int m_iRewardValue;//道具任务组奖励值
    public int m_iIfReceived;//当前任务组是否已经兑换
}
}
