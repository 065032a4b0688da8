/*
 * Builds and looks up the level objects of the current map area. Init pairs each level record from
 * BY_GoldenMinerData with a score from the caller and stores one BY_MinerLevelBase per level in
 * lisLevels. The other methods scan that list by levelNum to pick the current level, read its
 * energy cost or record new stars. CleanAllData empties the list and drops it.
 */
using System.Collections.Generic;

namespace Happy_BuYu.Miner
{
    public class BY_MinerLevelManage
    {
        private const string TAG = "BY_MinerLevelManage ";

        private static BY_MinerLevelManage self;

        public BY_MinerLevelBase curLevel;

        public List<BY_MinerLevelBase> lisLevels = new List<BY_MinerLevelBase>();


        public static BY_MinerLevelManage GetInstance()
        {
            return self;
        }

        /// <summary>
        /// Loads the hundred-level block of area curGetAreaNum, stopping early when the level data
        /// runs out; for area 2 that is indices 100 to 199. Scores are indexed by position inside
        /// the block, so index 150 takes param_ScoreArr[50], and levels past the end of the score
        /// list get 0. Levels are appended to the list, not replaced.
        /// </summary>
        public void Init(List<int> param_ScoreArr)
        {
            List<MinerLevelData> allLevelData = BY_GoldenMinerData.GetAllLevelData();
            if (allLevelData.Count > 0)
            {
                for (int i = (UI_MinerMap.self.curGetAreaNum - 1) * 100; i < UI_MinerMap.self.curGetAreaNum * 100; i++)
                {
                    if (i >= allLevelData.Count)
                    {
                        break;
                    }
                    BY_MinerLevelBase levelBase = new BY_MinerLevelBase();
                    int score = 0;
                    if (i % 100 < param_ScoreArr.Count)
                    {
                        score = param_ScoreArr[i % 100];
                    }
                    levelBase.SetLevelData(allLevelData[i], score);
                    this.lisLevels.Add(levelBase);
                }
            }
        }

        /// <summary>
        /// The first matching level wins, and curLevel is left unchanged when none matches.
        /// </summary>
        public void SetCurLevelObjByNum(int levelNum)
        {
            if (this.lisLevels.Count > 0)
            {
                for (int i = 0; i < this.lisLevels.Count; i++)
                {
                    if (this.lisLevels[i].levelNum == levelNum)
                    {
                        this.curLevel = this.lisLevels[i];
                        break;
                    }
                }
            }
        }

        public BY_MinerLevelBase GetLevelObjByNum(int num)
        {
            if (this.lisLevels.Count > 0)
            {
                for (int i = 0; i < this.lisLevels.Count; i++)
                {
                    if (this.lisLevels[i].levelNum == num)
                    {
                        return this.lisLevels[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Marks the level passed with the given stars but leaves mPreviousStar alone, so the old
        /// and new star counts can still be compared.
        /// </summary>
        public void SetLevelStarByNum(int num, byte star)
        {
            if (this.lisLevels.Count > 0)
            {
                for (int i = 0; i < this.lisLevels.Count; i++)
                {
                    if (this.lisLevels[i].levelNum == num)
                    {
                        this.lisLevels[i].mLevelPassStar = star;
                        this.lisLevels[i].mIsPass = 1;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 both for an unknown level and for a level whose cost is 0.
        /// </summary>
        public int GetLevelConsumePowerByNum(int num)
        {
            int result = 0;
            if (this.lisLevels.Count > 0)
            {
                for (int i = 0; i < this.lisLevels.Count; i++)
                {
                    if (this.lisLevels[i].levelNum == num)
                    {
                        result = this.lisLevels[i].consumeEnergy;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Afterwards lisLevels is null, so a new list must be assigned before Init or any lookup
        /// runs.
        /// </summary>
        public void CleanAllData()
        {
            this.lisLevels.Clear();
            this.lisLevels = null;
        }
    }
}
