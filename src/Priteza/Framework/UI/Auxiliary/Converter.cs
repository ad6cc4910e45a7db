/*
 * Turns an Area's polygons into one GDI+ path, optionally transforming each point and then
 * multiplying it by an integer scale; e.g. point (1.5, 2) with scale 10 becomes (15, 20).
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Auxiliary
{
    public static class Converter
    {
        public static GraphicsPath Shape2GraphicsPath(Area area, AffineTransform transform, int scale)
        {
            // Alternate (even-odd) filling leaves overlaps unfilled, so a polygon inside another
            // renders as a hole.
            var path = new GraphicsPath(FillMode.Alternate);
            // A null area gives an empty path, not an error.
            if (area == null)
                return path;
            foreach (Point2D[] polygon in area.Polygons)
            {
                // Fewer than three points can't enclose an area, so such polygons are dropped.
                if (polygon.Length < 3)
                    continue;
                var points = new PointF[polygon.Length];
                for (int i = 0; i < polygon.Length; i++)
                {
                    Point2D p = transform == null ? polygon[i] : transform.Transform(polygon[i]);
                    points[i] = new PointF((float)(p.X * scale), (float)(p.Y * scale));
                }
                path.AddPolygon(points);
            }
            return path;
        }
    }
}
