namespace Happy_BuYu.Game
{
    /// <summary>
    /// Remaining life of a special fish with a limited life.
    /// </summary>
    public class LogicSpeLifeInfo
    {
        public uint iMainID;
        public int iFishLeftTime;
    }
}
