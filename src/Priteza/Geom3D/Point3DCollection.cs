/*
 * A serializable list of Point3D values with nothing added.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom3D
{
    [Serializable]
    public class Point3DCollection : List<Point3D>
    {
        public Point3DCollection()
        {
        }
    }
}
