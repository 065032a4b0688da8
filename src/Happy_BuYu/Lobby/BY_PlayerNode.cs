namespace Happy_BuYu.Lobby
{
    /// <summary>
    /// Player values shared by the friend lists.
    /// </summary>
    public class BY_PlayerNode
    {
        /// <summary>
        /// The sex field of a player record: 1 is female, 0 male.
        /// </summary>
        public enum enumSex
        {
            SEX_FEMALE = 1,
        }
    }
}
