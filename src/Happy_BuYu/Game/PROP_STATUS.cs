namespace Happy_BuYu.Game
{
    /// <summary>
    /// States of a dropped prop (m_iDropPropStatus), in the order a drop goes through them.
    /// </summary>
    public class PROP_STATUS
    {
        public const int PROP_NORMAL = 0;
        public const int DELAY_ADD = 1;
        public const int PROP_WAIT_CLICK = 2;
        public const int PROP_MOVE_TARGET = 3;
        public const int SOON_DESTROY = 4;
    }
}
