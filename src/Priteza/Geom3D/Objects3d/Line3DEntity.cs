/*
 * Builds a parallelepiped of the given width between two points as an indexed face set, optionally
 * double-sided, and keeps its inputs beside it.
 */
using System;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class Line3DEntity
    {
        public Line3DEntity(Point3D start, Point3D end, int width, bool doubleSided)
        {
            Start = start;
            End = end;
            Width = width;
            Vector3D along = end - start;
            // A line steeper than the sum of its horizontal components gets X as normal, else Z,
            // so a vertical line never gets Z; e.g. (0,0,10) takes X, (3,4,5) takes Z since 5 <
            // 3+4.
            Vector3D normal = Math.Abs(along.Z) > Math.Abs(along.X) + Math.Abs(along.Y) ? Vector3D.OrtX : Vector3D.OrtZ;
            Geometry = GeometryBuilder.BuildParallelepiped(start, end, normal, width);
            if (doubleSided)
            {
                Geometry.MakeDoubleside();
            }
        }

        public Point3D Start { get; private set; }

        public Point3D End { get; private set; }

        public int Width { get; private set; }

        public IndexedFaceSet Geometry { get; private set; }
    }
}
