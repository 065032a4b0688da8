/*
 * A Golden Miner prop: its constructor reads the prop's table row by number into the base goods
 * fields and the prop-specific fields. RandomAward draws one treasure-box reward by weight and
 * hands it to the matching UI, and GetPropIconName looks up an icon without building an object.
 */
using UnityEngine;
namespace Happy_BuYu.Miner
{
    public class BY_MinerPropGoods : BY_MinerGoodsBase
    {
        //道具使用类型枚举
        public enum PropUseType
        {
            USETYPE_ACTIVEUSE = 1,//主动操纵
            USETYPE_MEETUSE = 2,//碰撞使用
            USETYPE_TAKEBACKUSE = 3,//自动抢夺使用
            USETYPE_AUTOUSE = 4//自动启动特效
        }
        //道具使用次数类型枚举
        public enum PropCycleType
        {
            CycleType_Global = 1,//无限制，全程使用
            CycleType_TimeOrCount = 2,//时间或次数有其中之一满足条件即可使用
            CycleType_Time = 3,//只需要时间条件
            CycleType_Count = 4//只需要次数条件
        }
        //道具效果类型枚举
		public enum PropEffectType
        {
            EFFECTTYPE_GOLDHOOK = 1,//金钩
            EFFECTTYPE_ADDTIME = 2,//增加时间
            EFFECTTYPE_SIGHTGLASS = 3,//炸弹鱼召唤器
            EFFECTTYPE_FROZEN = 4,//冰冻
            EFFECTTYPE_QUICKBACK = 5,//快速回收
            EFFECTTYPE_BOMB = 6,	//定时引爆
            EFFECTTYPE_BUNGEBEDSTRAWHERB = 7,//蜘蛛网
            EFFECTTYPE_SONAR = 101,//声纳
            EFFECTTYPE_PROTECTIVEBUBBLE = 102,//保护气泡
            EFFECTTYPE_TORPEDO = 103,//鱼炸弹
            EFFECTTYPE_HANDSLOW = 105,//大力神药水
            EFFECTTYPE_TREASUREBOX = 201,//宝箱道具
            EFFECTTYPE_CLAWBACK = 202//抓回
        }
        
		public PropCycleType LimitCycle;
        private const string TAG = "BY_MinerProp ";
        public PropUseType m_UseType;//道具使用类型
        public PropEffectType effectType;//道具效果类型

        /// <summary>
        /// Each row is read by RandomAward as [item number, amount, weight].
        /// </summary>
        public float[][] m_GoodsEffect;//二维数组，表示道具本身性质数值。
        public byte goldHandPierce;//0 炸药|1 激光

        public bool isPlayFlyAni = false;
        public bool isPlayFadeOutAni = false;
		
		public bool tempProp = false;//如果是临时的道具，使用完成后得回头给它销毁掉。这种就是道具自身性质数值里的第三个数字是奖励数量不是次数的道具


		public BY_MinerPropGoods(int goodsNum){
            // A number of 0 or less, or a number with no table row, leaves the base defaults in
            // place, with m_GoodsNum 0 and m_GoodsCount 1.
            if (goodsNum <= 0)
                return;
            MinerPropData propData = BY_GoldenMinerData.GetPropDataByNum(goodsNum);//根据道具编号获取道具数据
			if (propData==null) {
				CPrint.printString ("道具编号不存在 "+goodsNum);
				return;
			}
            // A missing row is logged and leaves the object unset.
            SetGoodsData(propData);
		}
        /// <summary>
        /// 设置金矿工道具数据
        /// </summary>
        /// <param name="propData"></param>
        /// <returns></returns>
        public bool SetGoodsData(MinerPropData propData)
        {

            // Copies the row's fields into the object and always returns true.
            m_GoodsType = BY_MinerGoodsBase.MinerGoodsType.MINER_GOODSTYPE_PROP;
            m_GoodsNum = propData.num;
            m_GoodsName = propData.name;
            m_GoodsIcon = propData.icon;
            m_GoodsNote = propData.note;
            m_MultinationalName = propData.multinationalName;

            effectType = propData.effectType;
            LimitCycle = (PropCycleType)propData.LimitCycle;
            goldHandPierce = propData.goldHandPierce;
            m_UseType = propData.useType;
            m_GoodsEffect = propData.effectParam;  

            return true;
        }

        public Vector3 RandomAward() {
            Vector3 awardIconLocalPostion = Vector3.zero;
            // Only treasure boxes with effect data award anything; every other prop returns
            // Vector3.zero.
            if(m_GoodsEffect!=null && effectType==PropEffectType.EFFECTTYPE_TREASUREBOX)
            {

                    int totalProbability = 0;//计算宝箱内的道具概率权重
                    for (int i = 0; i < m_GoodsEffect.Length; i++) {
                        // The weights are truncated to int before they are summed, so fractional
                        // weights lose their fraction.
                        totalProbability += (int)m_GoodsEffect[i][2];//奖励对应的概率权重
                    } 

                    // The seed runs from 0 to total-1, and the comparison is <, so each row gets
                    // exactly its weight. For weights {10, 10}, seeds 0 to 9 pick row 0 (10 of
                    // 20) and seeds 10 to 19 pick row 1 (10 of 20).
                    int seed = UnityEngine.Random.Range(0,totalProbability);
                    int tempProbability = 0;
                    for(int  i = 0; i < m_GoodsEffect.Length; i++){
                        tempProbability += (int)m_GoodsEffect[i][2];
                        if(seed < tempProbability){
                            // Numbers above 901 become a real prop object with the row's amount,
                            // while lower numbers are sent to VirtualAward as a number and an
                            // amount.
                            if (m_GoodsEffect[i][0]>901) {
                                
								BY_MinerPropGoods mpg=new BY_MinerPropGoods((int)m_GoodsEffect[i][0]);
								mpg.m_GoodsCount=(int)m_GoodsEffect[i][1];

                                // Only active-use and auto-use props get an icon position back;
                                // other use types leave the returned position at zero.
                                if (mpg.m_UseType == PropUseType.USETYPE_ACTIVEUSE)
                                {

                                    awardIconLocalPostion = UI_RightActiveProp.AddActiveProp(mpg);
                                } else if (mpg.m_UseType == PropUseType.USETYPE_AUTOUSE)
                                {
                                    awardIconLocalPostion = UI_OperationProp.AddMinerProp(mpg, true);
                                }

								BY_GunsightBase.GetInstance().SetAwardType((int)m_GoodsEffect[i][0]);

                            } else {                                
                                UI_RightActiveProp.self.VirtualAward((int)m_GoodsEffect[i][0] , (int)m_GoodsEffect[i][1]);
                            }
							// Stops at the first row whose running total passes the seed, so one
							// reward is given; if all weights are 0, Range(0, 0) gives 0, nothing
							// passes, and nothing is awarded.
							break;
                        }
                    }

            }
            return awardIconLocalPostion;
        }
        /// <summary>
        /// 通过道具编号获取其对应的Icon名称
        /// </summary>
        /// <param name="propNum"></param>
        /// <returns></returns>
        public static string GetPropIconName(int propNum) {
            // A missing row is logged and returns an empty string instead of null.
            MinerPropData propData = BY_GoldenMinerData.GetPropDataByNum(propNum);

            if (propData == null)
            {
                CPrint.printString("道具编号不存在 " + propNum);
                return string.Empty;
            }
            else
            {                
                return propData.icon;
            }
        }



    }
}
