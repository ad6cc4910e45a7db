/*
 * A list of Point2D values that can also find the pair of points lying farthest apart by trying
 * every pair.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom2D
{
    [Serializable]
    public class Point2DCollection : List<Point2D>
    {
        public Point2DCollection()
        {
        }

        public Point2DCollection(IEnumerable<Point2D> points) : base(points)
        {
        }

        /// <summary>
        /// Compares the DistanceSqr value of every pair i &lt; j and keeps the first pair with the
        /// largest value, so with fewer than two points the result is empty. Example: for (0,0),
        /// (3,0) and (0,4) the values are 9, 16 and 25, so (3,0) and (0,4) are returned.
        /// </summary>
        public Point2DCollection GetMostDistantPoints()
        {
            var result = new Point2DCollection();
            // Starting below zero lets a pair of coincident points, whose value is 0, still be
            // chosen.
            double max = -1;
            for (int i = 0; i < Count; i++)
            {
                for (int j = i + 1; j < Count; j++)
                {
                    double d = this[i].DistanceSqr(this[j]);
                    if (d > max)
                    {
                        max = d;
                        result.Clear();
                        result.Add(this[i]);
                        result.Add(this[j]);
                    }
                }
            }
            return result;
        }
    }
}
