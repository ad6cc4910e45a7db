/*
 * A serializable list of Line2D with no extra behavior.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom2D
{
    [Serializable]
    public class Line2DCollection : List<Line2D>
    {
        public Line2DCollection()
        {
        }
    }
}
