/*
 * Turns an obstacle table row into a scene obstacle: it loads the prefab by model number, places
 * and scales it, attaches the prop that shares the obstacle's number, and collects its collision
 * bones. The fish manager calls SetObstacleFishData once per obstacle and discards the body when
 * it returns false.
 */
using UnityEngine;
using PokerUtil;
using Happy_BuYu.Game;


namespace Happy_BuYu.Miner
{
    public class BY_MinerObstacleFish : BY_MinerFishBase
    {

        public BY_MinerObstacleFish()
        {

        }



        private const string TAG = "BY_MinerObstacleFishBase ";
        /// <summary>
        /// Built from the obstacle number, so an obstacle carries the prop of the same number; the
        /// fish manager reads it to find chained bombs.
        /// </summary>
        public BY_MinerPropGoods propGoods; 

        public bool SetObstacleFishData(MinerObstacleData obstacleData)//根据片段类里面的数据进行data缓存和模型设置
        {

            m_fishStatus = BY_MinerFishBase.TYPE_MinerFishStatus.TYPE_Normal_STATUS;
			fishBreed = TYPE_MinerFishBreed.TYPE_ObstacleFish;
             
            m_iFishType = obstacleData.num;
            m_key = GetKey(obstacleData.modelNum);
            score = obstacleData.score;
            CollisionWidth = obstacleData.collisionSize[0];
            CollisionHeight = obstacleData.collisionSize[1];            
            dragSpeedScale = obstacleData.dragSpeedScale;

            // On a failed load nothing after this point runs, so the prop, position and collision
            // points stay unset.
            m_pFishBodyInfo = Sdk.Tools.makeInstance(m_key);//加载对应的路径的模型数据
            if (m_pFishBodyInfo == null)
            {
                UnityEngine.Debug.LogError("BY_MinerObstacleFishBase 资源中没有此模型，路径=" + m_key);
                return false;
            }

            //水草转起来的操作
            if (obstacleData.modelNum == 982)
            {
                TweenRotation ro = m_pFishBodyInfo.GetComponent<TweenRotation>();
                if (ro != null)
                {

                    // The int overload gives a start angle from 1 to 359, and the end is a full
                    // turn later, so the model spins through a complete turn starting at a random
                    // phase.
                    float ra = Random.Range(1, 360);
                    ro.from = Sdk.Tools.GetVector3(0, ra, 0);
                    ro.to = Sdk.Tools.GetVector3(0, 360 + ra, 0);

                }
            }


            propGoods = new BY_MinerPropGoods(obstacleData.num);
            // Puts the whole model hierarchy, children included, on layer 10.
            Sdk.Tools.setLayerRecursively(m_pFishBodyInfo, 10);


            
            v3_InitPos = obstacleData.v3_startPos;
            startPos_2D = obstacleData.StartPos_2D;

            m_pFishBodyInfo.transform.position = obstacleData.v3_startPos;
            m_pFishBodyInfo.transform.localScale = Vector3.one * obstacleData.bodyScale;
                                   
			m_lisCollisionPoint.Clear();
            m_lisCollsion3dPoint.Clear();

            Transform tempPointT = null;
            // Collects the bones Point0 to Point9 and stops at the first one missing, so points
            // must be numbered consecutively and at most 10 are used.
            for (int i = 0; i < 10; i++)
            {
                tempPointT = TransforUtil.GetBone("Point" + i, m_pFishBodyInfo.transform);
                if (tempPointT == null)
                {
                    break;
                }

                m_lisCollsion3dPoint.Add(tempPointT);
            }             
           
            
            return true;
        }



        protected string GetKey(int modelNum)
        {
            return ("BY/GoldenMiner/pref/Props/" + modelNum);
        }

 

        
    }
}
