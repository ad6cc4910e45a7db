/*
 * Draws 2D geometry into a GDI+ Graphics through one model-to-pixel mapping held in Scale and the
 * two offsets. Each drawing method converts model coordinates with Transform before handing them
 * to GDI+, so callers always pass model values. TransformCursorPosition runs the same mapping
 * backwards for mouse input. DrawShape walks a shape's path iterator segment by segment, rebuilds
 * it as a pixel-space GraphicsPath, then fills and outlines it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.UI
{
    // Draws model shapes (Y up) on a GDI+ surface: a model point p shows at pixel (OffsetX + p.X * Scale, OffsetY - p.Y
    // * Scale).
    public class Graphic2D
    {
        /// <summary>
        /// Must be set before any drawing call, since each one uses it directly.
        /// </summary>
        public System.Drawing.Graphics Graphics { get; set; }

        // Pixels per model unit.
        public double Scale { get; set; } = 1;

        /// <summary>
        /// Pixel column where the model origin appears.
        /// </summary>
        public double OffsetX { get; set; }

        /// <summary>
        /// Pixel row where the model origin appears; larger model Y moves upward from here.
        /// </summary>
        public double OffsetY { get; set; }

        /// <summary>
        /// Example: Scale 2, OffsetX 10, OffsetY 100 and model (3, 4) give pixel (16, 92).
        /// </summary>
        public PointF Transform(Point2D point)
        {
            return new PointF((float)(OffsetX + point.X * Scale), (float)(OffsetY - point.Y * Scale));
        }

        // The model point at a pixel of the view.
        public Point2D TransformCursorPosition(int x, int y)
        {
            // Inverse of Transform: with the same settings, pixel (16, 92) gives back (3, 4).
            // Scale must be nonzero here.
            return new Point2D((x - OffsetX) / Scale, (OffsetY - y) / Scale);
        }

        public void DrawLine(Pen pen, Point2D p1, Point2D p2)
        {
            Graphics.DrawLine(pen, Transform(p1), Transform(p2));
        }

        public void FillPolygon(Brush brush, PointF[] points, FillMode fillMode)
        {
            // The input PointF values are model coordinates despite their type; each one is mapped
            // to pixels before filling.
            PointF[] screen = new PointF[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                screen[i] = Transform(new Point2D(points[i].X, points[i].Y));
            }
            Graphics.FillPolygon(brush, screen, fillMode);
        }

        public void DrawShape(Shape shape, Pen pen, Brush brush)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                // Coordinates come back in model units and are mapped segment by segment, so the
                // path is built entirely in pixels.
                PathIterator iterator = shape.GetPathIterator(null);
                // Holds up to three coordinate pairs, enough for a cubic segment's two controls
                // and its end.
                double[] c = new double[6];
                // The current pen position in pixels, because AddLine and AddBezier need an
                // explicit start point.
                PointF last = PointF.Empty;
                while (!iterator.IsDone())
                {
                    switch (iterator.CurrentSegment(c))
                    {
                        case PathIteratorSeg.Move:
                            path.StartFigure();
                            last = Transform(new Point2D(c[0], c[1]));
                            break;
                        case PathIteratorSeg.Line:
                            PointF end = Transform(new Point2D(c[0], c[1]));
                            path.AddLine(last, end);
                            last = end;
                            break;
                        case PathIteratorSeg.Quad:
                            // GraphicsPath has no quadratic curve, so the quadratic is raised to a
                            // cubic with controls two thirds of the way from each end toward the
                            // control point. Example: start (0,0), control (3,0) and end (3,3)
                            // give cubic controls (2,0) and (3,1).
                            PointF control = Transform(new Point2D(c[0], c[1])), quadEnd = Transform(new Point2D(c[2], c[3]));
                            path.AddBezier(last, Lerp(last, control, 2 / 3f), Lerp(quadEnd, control, 2 / 3f), quadEnd);
                            last = quadEnd;
                            break;
                        case PathIteratorSeg.Cubic:
                            PointF cubicEnd = Transform(new Point2D(c[4], c[5]));
                            path.AddBezier(last, Transform(new Point2D(c[0], c[1])), Transform(new Point2D(c[2], c[3])), cubicEnd);
                            last = cubicEnd;
                            break;
                        case PathIteratorSeg.Close:
                            path.CloseFigure();
                            break;
                    }
                    iterator.Next();
                }
                // The fill comes before the outline so the stroke stays on top. A null brush or
                // pen skips that pass.
                if (brush != null)
                {
                    Graphics.FillPath(brush, path);
                }
                if (pen != null)
                {
                    Graphics.DrawPath(pen, path);
                }
            }
        }

        /// <summary>
        /// Straight-line blend: t = 0 gives a, t = 1 gives b.
        /// </summary>
        private static PointF Lerp(PointF a, PointF b, float t)
        {
            return new PointF(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t);
        }
    }
}
