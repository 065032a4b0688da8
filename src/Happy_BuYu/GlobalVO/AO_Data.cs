/*
 * Keeps the level and fish tables from the game config and answers lookups on them by number or
 * index. ParseConfig takes both lists from the config object, then has AO_Param,
 * AO_StrengthenDataConf and AO_SkillData parse their own parts of the same data. It is therefore
 * the entry point that must run before levels are built. AdvanceOnSGameData and AdvanceOnCustoms
 * are the serialized rows, and their Init methods fill a row from a list of column strings.
 * Lookups are linear scans, and a missing entry is logged and answered with a default value rather
 * than an exception.
 */
using System;
using System.Collections.Generic;
using Sdk;
using PokerData;

namespace Happy_BuYu.GlobalVO
{
    public class AO_Data
    {
        static List<AdvanceOnSGameData> m_listAdvanceOnSGameAttri = new List<AdvanceOnSGameData>();
        public static List<AdvanceOnCustoms> m_listAdvanceOnCustomsAttri = new List<AdvanceOnCustoms>();

        public static bool ParseConfig(Happy_BuYu.Data.BY_ConfGameData data)
        {
            // The lists are assigned by reference, so this class and the config object share the
            // same list instances.
            m_listAdvanceOnSGameAttri = data.m_listAdvanceOnSGameAttri;
            m_listAdvanceOnCustomsAttri = data.m_listAdvanceOnCustomsAttri;
            AO_Param.ParseConfig(data);
            AO_StrengthenDataConf.ParseConfig(data);
            AO_SkillData.ParseConfig(data);
            return true;
        }

        public static void LoadConfig(Utilities.ConfFileReader m_pConfReader, Happy_BuYu.Data.BY_ConfGameData m_ConfGameData)
        {
            AO_StrengthenDataConf.LoadConfig(m_pConfReader, m_ConfGameData);
            AO_SkillData.LoadConfig(m_pConfReader, m_ConfGameData);
        }

        public static AdvanceOnSGameData GetFishAdvanceOnSGameData(int num)
        {
            for (int i = 0; i < m_listAdvanceOnSGameAttri.Count; i++)
            {
                if (m_listAdvanceOnSGameAttri[i].num == num)
                {
                    return m_listAdvanceOnSGameAttri[i];
                }
            }

            CPrint.printError("数据表中不存在编号为：" + num + " 的鱼数据");
            // The first row stands in for any unknown number; an empty table makes this index
            // throw.
            return m_listAdvanceOnSGameAttri[0];
        }

        public static int GetCustomTiLiByNum(int num)
        {
            for (int i = 0; i < m_listAdvanceOnCustomsAttri.Count; i++)
            {
                if (m_listAdvanceOnCustomsAttri[i].num == num)
                {
                    // Returns the matching row's energyAngle, or 0 when no row has that number.
                    return m_listAdvanceOnCustomsAttri[i].energyAngle;
                }
            }
            CPrint.printError("没有编号为：" + num + " 的关卡数据");
            return 0;
        }

        public static int GetCustomNumByIndex(int index)
        {
            // Only an index at or past the end is treated as missing and yields 0.
            if (index < m_listAdvanceOnCustomsAttri.Count)
            {
                return m_listAdvanceOnCustomsAttri[index].num;
            }
            CPrint.printError("没有索引为：" + index + " 的关卡数据");
            return 0;
        }

        public static int GetCustomIndexByNum(int num)
        {
            // Numbers of zero or less return -1 without a scan; a positive number that is not
            // found returns 0, the same index as the first row.
            if (num <= 0)
            {
                return -1;
            }
            for (int i = 0; i < m_listAdvanceOnCustomsAttri.Count; i++)
            {
                if (m_listAdvanceOnCustomsAttri[i].num == num)
                {
                    return i;
                }
            }
            CPrint.printError("没有编号为：" + num + " 的关卡数据");
            return 0;
        }

       
    }

    [Serializable]
	public class AdvanceOnSGameData
	{
        public int num;//编号
        public int fishNum;//动画编号
        public float modelScale;//动画缩放
        public int score;//打死的分数
        public int hpValue;//鱼的血量
        public int dropItemId;//掉落物品Id
        public int dropItemAmount;//掉落物品数量
        public int odds;//概率
        public int maxDropAmount;//最大物品掉落数量
        public int atkValue;//飞机基础攻击力

         public AdvanceOnSGameData() { }

        public void Init(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
            {
                return;
            }
            // Columns 0 to 8 map to the fields in declaration order, except column 5, which holds
            // an 'id,amount' pair; a bad number throws out of Init because there is no catch here.
            num = int.Parse(list_Info[0]);
            fishNum = int.Parse(list_Info[1]);
            modelScale = float.Parse(list_Info[2]);
            score = int.Parse(list_Info[3]);
            hpValue = int.Parse(list_Info[4]);
            // '1001,3' gives id 1001 and amount 3; a lone id leaves dropItemAmount unchanged.
            int[] idArr = Sdk.Tools.splitStrToIntArr(list_Info[5], ",", false);
            dropItemId = idArr[0];
            if (idArr.Length > 1)
            {
                dropItemAmount = idArr[1];
            }            
            odds = int.Parse(list_Info[6]);
            maxDropAmount = int.Parse(list_Info[7]);
            atkValue = int.Parse(list_Info[8]);
           
        }
	}

    [Serializable]
    public class AdvanceOnCustoms
    {
        public int num; //编号
        public string lineupStr; //鱼阵编码:鱼阵时间，鱼数据编号，所有鱼运动方向，鱼的速度 
        public List<int> timeList;
        public List<int> numList;
        public List<int> trackNumList;
        public List<int> speedList;
        public int energyAngle;
        public string firstPassAwarStr;
        public string normalPassAwardStr;
        public int showPictureType;//展示图片类型 1：海底场景 2：冰川场景 3：大海场景
        public int bulletCountMax;//子弹发射上限
        
        public AdvanceOnCustoms() { }

        public void Init(List<string> list_Info)
        {
            if (list_Info == null || list_Info.Count <= 0)
            {
                return;
            }

            try
            {
                num = int.Parse(list_Info[0]);
                timeList = new List<int>();
                numList = new List<int>();
                trackNumList = new List<int>();
                speedList = new List<int>();
                
                // Rows are split on '|' and fields on ',', each row read as time, fish data
                // number, track, speed: '0,5,2,3|1500,6,1,4' gives timeList [0,1500] and numList
                // [5,6]. When every row parses, the four lists have equal length, which
                // AO_Custom.CreateCustomAddList relies on when indexing them together.
                string[][] lineupArr = Sdk.Tools.splitStrToStrArr2(list_Info[1], "|", ",", false);
                for (int i = 0; i < lineupArr.Length; i++)
                {
                    timeList.Add(int.Parse(lineupArr[i][0]));
                    numList.Add(int.Parse(lineupArr[i][1]));
                    trackNumList.Add(int.Parse(lineupArr[i][2]));
                    speedList.Add(int.Parse(lineupArr[i][3]));
                }
                
                energyAngle = int.Parse(list_Info[2]);
                firstPassAwarStr = list_Info[3];
                normalPassAwardStr = list_Info[4];
                showPictureType = int.Parse(list_Info[5]);
                bulletCountMax = int.Parse(list_Info[6]);
               
            }
            catch (Exception e)
            {
                // A malformed row is logged with its number; fields after the failing one keep
                // their defaults, and the lists keep whatever entries were already added.
                CPrint.printError("e=" + e + "【num:" + list_Info[0] + "】的关卡数据格式有问题");
            }
        }
    }
}
