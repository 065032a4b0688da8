namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port ids sent outside the player node.
    /// </summary>
    public class MsgType
    {
        // The N-bomb aim sends a UsePropReq, so it takes the prop-use id (24).
        public const int ClickUseProp = 24;
    }
}
