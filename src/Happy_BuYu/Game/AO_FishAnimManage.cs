using System.Collections.Generic;
using UnityEngine;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Swim animation of the AdvanceOn fish: keeps the fish numbers of the current custom and
    /// keeps the swim clip playing on every live fish body.
    /// </summary>
    public class AO_FishAnimManage : MonoBehaviour
    {
        private const string TAG = "AO_FishAnimManage ";

        /// <summary>
        /// 当前关卡用到的鱼编号
        /// </summary>
        public static List<int> fishNumList = new List<int>();

        public static void AddNewFishNum(int fishNum)
        {
            if (!fishNumList.Contains(fishNum))
            {
                fishNumList.Add(fishNum);
            }
        }

        void Update()
        {
            if (FishManager.self == null)
            {
                return;
            }
            List<AO_Fish> fishList = FishManager.self.fishStoreList;
            for (int i = 0; i < fishList.Count; i++)
            {
                if (fishList[i].go_FishBody == null)
                {
                    continue;
                }
                // The clip lives on the child named after the fish number, as in the fish prefabs.
                Transform aniTrans = fishList[i].go_FishBody.transform.FindChild(fishList[i].fishData.fishNum.ToString());
                if (aniTrans == null)
                {
                    continue;
                }
                Animation ani = aniTrans.GetComponent<Animation>();
                if (ani != null && !ani.isPlaying)
                {
                    ani.Play(BY_FishAnimManage.actNameArr_FishAniAct[0]);
                }
            }
        }

        void OnDestroy()
        {
            fishNumList.Clear();
        }
    }
}
