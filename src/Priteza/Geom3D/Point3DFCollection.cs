/*
 * A serializable list of Point3DF values that can also be filled from any sequence.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom3D
{
    [Serializable]
    public class Point3DFCollection : List<Point3DF>
    {
        public Point3DFCollection()
        {
        }

        public Point3DFCollection(IEnumerable<Point3DF> items) : base(items)
        {
        }
    }
}
