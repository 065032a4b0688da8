namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// One application to join the club (Faction.proposers), from the apply list reply.
    /// </summary>
    public class Propose
    {
        public int userID;
        public string nickName = string.Empty;
        public int lv;
        public int lv_vip;
        public int sex;
        public string headIconUrl = string.Empty;
    }
}
