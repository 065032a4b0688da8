using System.Collections.Generic;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Something bullets, nets and supports can hit: it gives its collision points in screen
    /// pixels.
    /// </summary>
    public interface BY_IBumped
    {
        List<CollisionPoint> GetCollision();
    }
}
