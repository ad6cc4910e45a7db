/*
 * Holds four corners and a one-polygon face set built from them, optionally double-sided.
 */
using System;
using Priteza.Geom2D;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class RectangleEntity
    {
        public RectangleEntity(Point3D p0, Point3D p1, Point3D p2, Point3D p3, bool doubleSided)
        {
            Corners = new[] { p0, p1, p2, p3 };
            Geometry = new IndexedFaceSet(true);
            double width = p0.Distance(p1), height = p1.Distance(p2);
            // Each corner also gets a 2D point measured from p0 along the p0–p1 and p1–p2 sides;
            // e.g. sides 200 and 80 give (0,0), (200,0), (200,80), (0,80).
            Geometry.AddPolygon(Corners, new[] { new Point2D(0, 0), new Point2D(width, 0), new Point2D(width, height), new Point2D(0, height) });
            if (doubleSided)
            {
                Geometry.MakeDoubleside();
            }
        }

        public Point3D[] Corners { get; private set; }

        public IndexedFaceSet Geometry { get; private set; }
    }
}
