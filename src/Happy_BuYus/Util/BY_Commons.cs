namespace Happy_BuYus.Util
{
    /// <summary>
    /// Fish-game message ids: the top-level replies BY_GameLogicCommand handles itself, and the
    /// sub-types inside the fish-main message (FishMainInfoResDef.cChildTypeMsg). One byte on the
    /// wire.
    /// </summary>
    public class BY_Commons
    {
        public const int FISH_MAIN_ADD_ON_RES = 0x05;
        public const int ASK_USER_PROP_INFO_RES = 0x25;
        public const int NEW_PLAYER_TASK_RES = 0x27;

        // 鱼主消息的子消息
        public const int ASK_ACCOUNT_INFO_RES = 0x08;
        public const int ASK_USER_WEAPON_IFNO_RES = 0x0c;
        public const int ASK_PLAYER_EXTRA_INFO_RES = 0x0f;
    }
}
