/*
 * Tests whether two point lists touch, or whether a list comes near a centre. OccurCollision tries
 * the cheap cases in order: points of each list inside the other's outline, then every edge pair.
 * It stops at the first hit, and the methods keep no state. Cross products are widened to long
 * before multiplying.
 */
using System.Collections.Generic;

namespace Happy_BuYu.Game
{
    /// <summary>
    /// Hit tests on collision point lists (screen pixels). A list of three or more points is the
    /// outline of a shape; one or two points are a point or a segment.
    /// </summary>
    public class BY_FishCollision
    {
        /// <summary>
        /// True when the two shapes touch: an edge of one crosses an edge of the other, or a point
        /// of one lies inside the other.
        /// </summary>
        public static bool OccurCollision(List<CollisionPoint> lisA, List<CollisionPoint> lisB)
        {
            // Null or empty lists never collide, so a missing shape counts as no hit.
            if (lisA == null || lisB == null || lisA.Count == 0 || lisB.Count == 0)
            {
                return false;
            }
            for (int i = 0; i < lisA.Count; i++)
            {
                if (PtInPolygon(lisA[i], lisB))
                {
                    return true;
                }
            }
            for (int i = 0; i < lisB.Count; i++)
            {
                if (PtInPolygon(lisB[i], lisA))
                {
                    return true;
                }
            }
            // Edges wrap with the modulo, so the last point joins the first. A two-point list
            // yields its segment twice, and a single point a zero-length segment, which
            // SegmentsCross still catches through OnSegment.
            for (int i = 0; i < lisA.Count; i++)
            {
                CollisionPoint a1 = lisA[i];
                CollisionPoint a2 = lisA[(i + 1) % lisA.Count];
                for (int j = 0; j < lisB.Count; j++)
                {
                    CollisionPoint b1 = lisB[j];
                    CollisionPoint b2 = lisB[(j + 1) % lisB.Count];
                    if (SegmentsCross(a1, a2, b1, b2))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True when any point of the list lies within iRadius pixels of the centre.
        /// </summary>
        public static bool PtInCircle(List<CollisionPoint> lisPoints, CollisionPoint center, int iRadius)
        {
            if (lisPoints == null)
            {
                return false;
            }
            // Squared distances are compared, so no square root is needed. With radius 10 the
            // limit is 100, and a point 6 across and 8 down gives 36 + 64 = 100, which still
            // counts as inside.
            long lRadius2 = (long)iRadius * iRadius;
            for (int i = 0; i < lisPoints.Count; i++)
            {
                long dx = lisPoints[i].x - center.x;
                long dy = lisPoints[i].y - center.y;
                if (dx * dx + dy * dy <= lRadius2)
                {
                    return true;
                }
            }
            return false;
        }

        private static bool PtInPolygon(CollisionPoint pt, List<CollisionPoint> polygon)
        {
            if (polygon.Count < 3)
            {
                return false;
            }
            bool bInside = false;
            // j trails i by one, starting at the last point, so each pass checks edge (j, i),
            // including the closing edge.
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                CollisionPoint pi = polygon[i];
                CollisionPoint pj = polygon[j];
                // Casts a ray rightward from pt and flips on each edge it crosses; an odd count
                // means inside. Only edges that straddle pt.y count, which also keeps pj.y - pi.y
                // from being zero. For the square 0..10 and point (5,5), only the vertical edges
                // straddle y = 5. Only x = 10 lies right of 5, so one flip puts the point inside.
                if ((pi.y > pt.y) != (pj.y > pt.y)
                    && pt.x < (double)(pj.x - pi.x) * (pt.y - pi.y) / (pj.y - pi.y) + pi.x)
                {
                    bInside = !bInside;
                }
            }
            return bInside;
        }

        private static bool SegmentsCross(CollisionPoint a1, CollisionPoint a2, CollisionPoint b1, CollisionPoint b2)
        {
            // d1 and d2 tell on which side of line b the points a1 and a2 lie; d3 and d4 do the
            // same for b1 and b2 against line a.
            long d1 = Cross(b1, b2, a1);
            long d2 = Cross(b1, b2, a2);
            long d3 = Cross(a1, a2, b1);
            long d4 = Cross(a1, a2, b2);
            // Strictly opposite signs on both pairs mean the segments cross properly.
            if (((d1 > 0 && d2 < 0) || (d1 < 0 && d2 > 0)) && ((d3 > 0 && d4 < 0) || (d3 < 0 && d4 > 0)))
            {
                return true;
            }
            // A zero means the point is on the other line. It touches only if it also lies within
            // that segment's bounding box, which covers end-to-end and overlapping segments.
            return (d1 == 0 && OnSegment(b1, b2, a1)) || (d2 == 0 && OnSegment(b1, b2, a2))
                || (d3 == 0 && OnSegment(a1, a2, b1)) || (d4 == 0 && OnSegment(a1, a2, b2));
        }

        private static long Cross(CollisionPoint o, CollisionPoint a, CollisionPoint b)
        {
            // The sign tells which side of line o-a point b is on, and zero means on the line.
            return (long)(a.x - o.x) * (b.y - o.y) - (long)(a.y - o.y) * (b.x - o.x);
        }

        private static bool OnSegment(CollisionPoint p, CollisionPoint q, CollisionPoint r)
        {
            return r.x >= System.Math.Min(p.x, q.x) && r.x <= System.Math.Max(p.x, q.x)
                && r.y >= System.Math.Min(p.y, q.y) && r.y <= System.Math.Max(p.y, q.y);
        }
    }
}
