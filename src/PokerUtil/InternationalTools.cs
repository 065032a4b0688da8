namespace PokerUtil
{
    /// <summary>
    /// Shared values of the friend requests.
    /// </summary>
    public class InternationalTools
    {
        /// <summary>
        /// How a friend request answers (applyway): 0 is a new application with a verification
        /// text, 2 refuses an application, and JW_UI accepts one from the request list.
        /// </summary>
        public enum enumJoinWay
        {
            JW_UI = 1,
        }
    }
}
