namespace Happy_BuYu.Game
{
    /// <summary>
    /// Child-port action ids.
    /// </summary>
    public class ActionCode
    {
        // Free id after the broke report (17); the reply (RELIEF_RES) comes back with the same id.
        public const int ReliefReq = 18;
    }
}
