namespace Happy_BuYu.Game
{
    /// <summary>
    /// A point in screen pixels used by the polygon collision tests.
    /// </summary>
    public class CollisionPoint
    {
        public int x;
        public int y;

        public CollisionPoint()
        {
        }

        public CollisionPoint(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
