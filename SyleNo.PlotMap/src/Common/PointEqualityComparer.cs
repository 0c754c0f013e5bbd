/*
 * Equal only when T is exactly MapCore.BasePoint and both X and Y match; for any other T, Equals
 * is always false.
 */
using System.Collections.Generic;

namespace SyleNo.PlotMap.Common
{
    public class PointEqualityComparer<T> : IEqualityComparer<T>
    {

        public bool Equals(T x, T y)
        {
            if (typeof(T) == typeof(MapCore.BasePoint))
            {
                var p1 = x as MapCore.BasePoint; 
                var p2 = y as MapCore.BasePoint;

                if (p1.X == p2.X && p1.Y == p2.Y)
                {
                    return true;
                }
            }

            return false;
        }

        public int GetHashCode(T obj)
        {
            // Returns the comparer's own hash, the same for every object passed in.
            return GetHashCode();
        }
    }
}
