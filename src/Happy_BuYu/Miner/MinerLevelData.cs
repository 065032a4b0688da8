/*
 * Holds one golden-miner level's settings as plain serializable fields and has no behaviour of its
 * own. The settings cover the stars needed to unlock it, the pass limit, the star thresholds, the
 * energy cost, obstacles, target and spawned fish, and the end-of-level reward box icon. Each
 * inner array of the jagged fields is one group, and obstacleAreaCountArr gives one count for each
 * group in obstacleAreaArr.
 */
using System;

namespace Happy_BuYu.Miner
{
    /// <summary>
    /// One row of the golden-miner level table; BY_MinerLevelBase.SetLevelData copies it.
    /// </summary>
    [Serializable]
    public class MinerLevelData
    {
        public int levelNum;//关卡编号
        public int openCondition;//解锁需要的累计星数
        public int[] passLimitTypeArr;//通关条件：类型，时间或步数
        public int[] starRatingArr;//星级评分
        public int consumeEnergy;//消耗体力
        public int propTypeCountUpperLimit;//道具数量上限
        public int[] firstTimeObstacle;//固定障碍
        public int[][] targetFishArr;//目标鱼：编号，数量
        public int[][] obstacleAreaArr;//障碍物编号组
        public int[] obstacleAreaCountArr;//每组障碍物数量
        public int[][] levelFishArr;//鱼：编号，数量
        public int[][] fishTrackNumArr;//鱼出场轨迹
        public byte[][] fishDirectionArr;//鱼出场方向
        public int fishCardCountUpperLimit;//鱼牌上限
        public byte fillFish;//补鱼
        public byte upperValue;//上限值
        public string boxIcon = string.Empty;//关底奖励宝箱icon名字
        public BY_MinerLevelBase.LevelPlayWay playWay;//玩法类型
    }
}
