/*
 * Wraps an area with its bounds computed once, with null becoming an empty Area. It clamps a
 * rectangle's corner so the rectangle stays inside those bounds.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI.Tools.Snaping
{
    public class Contour
    {
        public Contour(Area area)
        {
            Area = area ?? new Area();
            Bounds = Area.GetBounds();
        }

        public Area Area { get; private set; }

        public Rectangle2D Bounds { get; private set; }

        /// <summary>
        /// Example: bounds 0 to 10 and width 4 move corner X 8 to 6. If the rectangle is wider than
        /// the bounds, MinX wins, because Max is applied last.
        /// </summary>
        public Point2D Clamp(Point2D corner, double width, double height)
        {
            if (Bounds.IsEmpty())
                return corner;
            double x = Math.Max(Bounds.MinX, Math.Min(corner.X, Bounds.MaxX - width));
            double y = Math.Max(Bounds.MinY, Math.Min(corner.Y, Bounds.MaxY - height));
            return new Point2D(x, y);
        }
    }
}
