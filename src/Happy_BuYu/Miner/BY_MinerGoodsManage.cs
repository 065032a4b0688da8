/*
 * Keeps the player's Golden Miner goods in lists keyed by goods type, and only the prop type is
 * filled. Init replaces the prop list from a server reply, AddProp merges further amounts by prop
 * number, and the query and count methods read or change those same list objects. GetInstance
 * returns whichever manager was constructed last, until CleanAllData clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using Happy_BuYu.GlobalVO;

namespace Happy_BuYu.Miner
{
    public class BY_MinerGoodsManage
    {
    
        private const string TAG = "BY_MinerGoodsManage ";

         
        private static BY_MinerGoodsManage self ;
        /// <summary>
        /// One list per goods type; within the prop list, m_GoodsNum identifies an entry.
        /// </summary>
        private Dictionary<BY_MinerGoodsBase.MinerGoodsType, List<BY_MinerGoodsBase>> dic_Goods = new Dictionary<BY_MinerGoodsBase.MinerGoodsType, List<BY_MinerGoodsBase>>();
         
        public BY_MinerGoodsManage() {
            self = this;

        }


        /// <summary>
        /// The constructor assigns self, so this returns the most recently created manager.
        /// </summary>
        public static BY_MinerGoodsManage GetInstance() {
            return self;
        }




        /// <summary>
        /// 初始化获取玩家（金矿工）道具数据
        /// </summary>
        /// <param name="param_ListProp"></param>
        public void Init(List<BY_MinerNetSender.MsgGetMinerPropInfoResDef> param_ListProp)
        {
            // A null reply leaves any existing prop list untouched, while an empty reply replaces
            // it with an empty list.
            if (param_ListProp == null)
            { 
                return;
            }
            List<BY_MinerGoodsBase> listProp = new List<BY_MinerGoodsBase>();//本地道具容器
            if (param_ListProp.Count > 0)//网络返回的道具的数量大于0
            {
                for (int i = 0; i < param_ListProp.Count; i++)
                {
                    BY_MinerPropGoods MinerProp = new BY_MinerPropGoods(param_ListProp[i].iPropId);
                    MinerProp.m_GoodsCount = param_ListProp[i].iPropAmount;//iPropAmount道具添加保存的数量
                    listProp.Add(MinerProp);//本地道具容器添加道具对象
                }
            }
            // Replaces the whole prop list instead of merging, so props held before Init are
            // dropped.
            dic_Goods[BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP] = listProp;//用本地存储的道具容器对象初始化动态数据
        }

        /// <summary>
        /// 增加道具
        /// </summary>
        /// <param name="param_ListProp"></param>
        public void AddProp(List<BY_MinerNetSender.MsgGetMinerPropInfoResDef> param_ListProp)
        {
            if (param_ListProp.Count > 0)
            {
                for (int i = 0; i < param_ListProp.Count; i++)
                {
                    AddProp(param_ListProp[i].iPropId, param_ListProp[i].iPropAmount);//iPropAmount道具数量
                }
            }
        }

        /// <summary>
        /// 增加指定道具
        /// </summary>
        /// <param name="propNum"></param>
        /// <param name="count"></param>
        public void AddProp(int propNum, int count)
        {
            // Negative numbers or counts are ignored; a count of 0 still creates an entry with
            // count 0 when the prop is new.
            if (propNum < 0 || count < 0)
            {
                return;
            }
            bool isAdd = false;

            // When the prop list does not exist yet it is created empty, and the isAdd check below
            // appends the new prop.
            if (!dic_Goods.ContainsKey(BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP))
                dic_Goods[BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP] = new List<BY_MinerGoodsBase>();
            else
            {
                for (int i = 0; i < dic_Goods[BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP].Count; i++)
                {
                    if (dic_Goods[BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP][i].m_GoodsNum == propNum)
                    {
                        isAdd = true;
                        // Amounts merge into the first entry with the same number; for example, an
                        // existing prop with count 2 plus 3 gives 5.
                        dic_Goods[BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP][i].m_GoodsCount += count;
                        break;
                    }
                }
            }

            if (!isAdd)
            {
                BY_MinerPropGoods MinerProp = new BY_MinerPropGoods(propNum);
                MinerProp.m_GoodsCount = count;
                dic_Goods[BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP].Add(MinerProp);
            }
        }


        /// <summary>
        /// 获取特定类型的物品
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<BY_MinerGoodsBase> GetSingeTypeGoodsListByType(BY_MinerGoodsBase.MinerGoodsType type)
        {
            if (dic_Goods.ContainsKey(type))
            {
                // Returns the stored list itself, so changes the caller makes change the manager's
                // data.
                return dic_Goods[type];
            }
            return null;
        }

        /// <summary>
        /// 获取物品是否存在
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool GetSingeGoodsIsHaveByTypeAndNum(BY_MinerGoodsBase.MinerGoodsType type, int num)
        {
            if (dic_Goods.ContainsKey(type))
            {
                List<BY_MinerGoodsBase> listGoods = dic_Goods[type];
                if (listGoods != null && listGoods.Count > 0)
                {
                    for (int i = 0; i < listGoods.Count; i++)
                    {
                        // Only existence is checked, so an entry whose count has dropped to 0
                        // still counts as held.
                        if (listGoods[i].m_GoodsNum == num)
                            return true;
                    }
                }
            }
            return false;
        }



        /// <summary>
        /// 改变指定物品的数量
        /// </summary>
        /// <param name="type"></param>
        /// <param name="num"></param>
        /// <param name="addValue"></param>
        /// <returns></returns>
        public int ChangeCountByTypeAndNum(BY_MinerGoodsBase.MinerGoodsType type, int num, int addValue) {
            if (dic_Goods.ContainsKey(type)) {
                List<BY_MinerGoodsBase> listGoods = dic_Goods[type];
                if (listGoods.Count > 0)
                {
                    for (int i = 0; i < listGoods.Count; i++)
                    {
                        if (listGoods[i].m_GoodsNum == num)
                        {
                            // addValue may be negative and the count is not clamped; for example,
                            // 1 plus -3 gives -2.
                            listGoods[i].m_GoodsCount += addValue;
                            return listGoods[i].m_GoodsCount;
                        }
                    }
                }
            }
            // 0 is also what a prop whose count reaches exactly 0 returns, so callers cannot tell
            // that case from a missing prop.
            return 0;
        }

        public void CleanAllData() {
            dic_Goods.Clear();
            dic_Goods = null;

            // After this, GetInstance returns null until a new manager is constructed.
            self = null;
        }
    }
}
