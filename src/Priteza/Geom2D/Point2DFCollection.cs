/*
 * A plain list of Point2DF values, with an empty constructor and one that copies a sequence.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom2D
{
    [Serializable]
    public class Point2DFCollection : List<Point2DF>
    {
        public Point2DFCollection()
        {
        }

        public Point2DFCollection(IEnumerable<Point2DF> points) : base(points)
        {
        }
    }
}
