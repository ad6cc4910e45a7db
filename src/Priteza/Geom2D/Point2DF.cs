/*
 * A mutable pair of single-precision X and Y coordinates.
 */
using System;

namespace Priteza.Geom2D
{
    [Serializable]
    public struct Point2DF
    {
        public Point2DF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }
}
