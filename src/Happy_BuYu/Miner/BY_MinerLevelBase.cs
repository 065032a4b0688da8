/*
 * Holds one miner level's settings and the player's progress on it. SetLevelData copies every
 * field from a MinerLevelData record. It then decides whether the level is open, whether it is
 * passed and how many stars it earned. It does this by comparing the level number with
 * BY_GoldenMinerData.m_MinerPassMaxLevelNum and the score with starRatingArr. The manager creates
 * one instance per level and later overwrites the star and pass fields when a level is finished.
 */
namespace Happy_BuYu.Miner
{
    public class BY_MinerLevelBase
    {
        public enum MinerLevelType
        {
            MINER_LEVELTYPE_COMMON = 0,
            MINER_LEVELTYPE_SPECIAL = 1
        }

        public enum PassLevelLimitType
        {
            PASSTYPE_TIME = 1,
            /// <summary>
            /// Takes the value 2, one above the explicit 1 before it; PLAYWAY_FIXED below is 2 in
            /// the same way.
            /// </summary>
            PASSTIME_STEP
        }

        public enum LevelPlayWay
        {
            PLAYWAY_ROTATION = 1,
            PLAYWAY_FIXED
        }

        private const string TAG = "BY_MinerLevelBase ";

        //关卡序号
        public int levelNum;
        //解锁关卡
        public int openCond;

        //通关条件
        public int[] passLimitTypeArr;

        //星级评分
        public int[] starRatingArr;
        //关卡消耗体力
        public int consumeEnergy;
        //关卡道具数量上限
        public int propTypeCountUpperLimit;
        //关卡固定障碍
        public int[] firstTimeObstacle;
        //关卡目标鱼类
        public int[][] targetFishArr;
        //障碍物占用点
        public int[][] obstacleAreaArr;
        //障碍物数量
        public int[] obstacleAreaCountArr;
        //鱼类集合
        public int[][] levelFishArr;
        //鱼类出场
        public int[][] fishTrackNumArr;
        //鱼出场方向
        public byte[][] fishDirection;
        //鱼牌上限
        public int fishCardCountUpperLimit;
        //补鱼
        public byte fillFish;
        //上限值
        public byte upperValue;
        //关底奖励宝箱icon名字
        public string boxIcon;

        //关卡玩法类型
        public LevelPlayWay playWay;

        /// <summary>
        /// Star count captured at the end of SetLevelData; SetLevelStarByNum changes only
        /// mLevelPassStar, so this keeps the value the level was loaded with.
        /// </summary>
        public byte mPreviousStar;
        public byte mLevelPassStar;
        public int mLevelScore;
        public byte mIsOpen;
        public byte mIsPass;
        public byte latelyStar;

        /// <summary>
        /// Always returns true. The arrays are assigned by reference, so they stay shared with
        /// levelData and are not copied.
        /// </summary>
        public virtual bool SetLevelData(MinerLevelData levelData, int score)
        {
            this.levelNum = levelData.levelNum;
            this.openCond = levelData.openCondition;
            this.passLimitTypeArr = levelData.passLimitTypeArr;
            this.starRatingArr = levelData.starRatingArr;
            this.consumeEnergy = levelData.consumeEnergy;
            this.propTypeCountUpperLimit = levelData.propTypeCountUpperLimit;
            this.firstTimeObstacle = levelData.firstTimeObstacle;
            this.targetFishArr = levelData.targetFishArr;
            this.obstacleAreaArr = levelData.obstacleAreaArr;
            this.obstacleAreaCountArr = levelData.obstacleAreaCountArr;
            this.levelFishArr = levelData.levelFishArr;
            this.fishTrackNumArr = levelData.fishTrackNumArr;
            this.fishDirection = levelData.fishDirectionArr;
            this.fishCardCountUpperLimit = levelData.fishCardCountUpperLimit;
            this.fillFish = levelData.fillFish;
            this.upperValue = levelData.upperValue;
            this.boxIcon = levelData.boxIcon;
            this.playWay = levelData.playWay;
            this.mLevelScore = score;
            // A level is open when it is at most one past the highest passed level. With
            // m_MinerPassMaxLevelNum 5, level 6 is open but not passed, level 4 counts as passed
            // and level 8 falls to the closed branch.
            if (levelNum - 1 <= BY_GoldenMinerData.m_MinerPassMaxLevelNum)
            {
                this.mIsOpen = 1;
                if (levelNum - 1 == BY_GoldenMinerData.m_MinerPassMaxLevelNum)
                {
                    this.mIsPass = 0;
                }
                else
                {
                    this.mIsPass = 1;
                    // Needs starRatingArr to hold at least three thresholds, checked highest
                    // first. With 100, 200 and 300, a score of 250 gives 2 stars. One star needs
                    // strictly more than the first threshold, so a score of exactly 100 sets no
                    // star here.
                    if (score >= this.starRatingArr[2])
                    {
                        //3星评分
                        this.mLevelPassStar = 3;
                    }
                    else
                    {
                        if (score >= this.starRatingArr[1])
                        {
                            //2星评分
                            this.mLevelPassStar = 2;
                        }
                        else
                        {
                            if (score > this.starRatingArr[0])
                            {
                                //1星评分
                                this.mLevelPassStar = 1;
                            }
                        }
                    }
                }
            }
            else
            {
                this.mIsOpen = 0;
                this.mIsPass = 0;
                this.mLevelPassStar = 0;
            }
            this.mPreviousStar = this.mLevelPassStar;
            return true;
        }
    }
}
