namespace Happy_BuYu.Game
{
    /// <summary>
    /// Fish type numbers that the game logic treats specially.
    /// </summary>
    public enum BY_FishTypeOfGame
    {
        /// <summary> 电鳗 </summary>
        LIGHTNING = 27,
        /// <summary> 金龙 </summary>
        GOLD_DRAGON = 28,
        /// <summary> 过关大龙 </summary>
        SMALL_JUMP_DRAGON = 29,
        /// <summary> 水果王 </summary>
        FISH_PROP_4 = 44,
        /// <summary> 红包鱼 </summary>
        FISH_PACKET_LEVEL1 = 81,
        FISH_PACKET_LEVEL2 = 82,
        /// <summary> 柴教 </summary>
        CHAIJIAO_FISH = 83,
    }
}
