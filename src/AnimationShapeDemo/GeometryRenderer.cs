/*
 * Draws flat views of 3D data and simple 2D figures by dropping one coordinate: the XY methods
 * keep X and Y, and the XZ methods keep X and Z as the drawing's vertical axis. Meshes and face
 * sets are read as flat triangle lists, so every three consecutive entries in Indexes pick the
 * coordinates of one triangle. Each triangle is then passed to the outline or fill helpers. Point
 * frames become three coloured arrows built from each point's OrtX and OrtZ and their cross
 * product. All drawing goes through the inherited DrawLine, FillPolygon and DrawShape calls.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Priteza.Geom2D;
using Priteza.Framework.UI;
using Priteza.Datamodel.Arge.Geo;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;
using Priteza.Geom3D;

namespace AnimationShapeDemo
{
    public class GeometryRenderer : Graphic2D
    {
        public GeometryRenderer()
        {
        }
        #region 3dVector
        /// <summary>
        /// Closes the triangle by drawing point1 to point3 last, so the three edges are drawn in
        /// the order 1-2, 2-3 and 1-3.
        /// </summary>
        public void DrawTriangleOutline(Pen pen, Point2D point1, Point2D point2, Point2D point3)
        {
            DrawLine(pen, point1, point2);
            DrawLine(pen, point2, point3);
            DrawLine(pen, point1, point3);
        }
        public void FillTriangle(Brush brush, Point2D point1, Point2D point2, Point2D point3)
        {
            // FillPolygon takes PointF, so each double coordinate is narrowed to float. With only
            // three vertices, the Alternate fill mode gives the same result as winding.
            PointF pointF = new PointF((float)point1.X, (float)point1.Y);
            PointF pointF1 = new PointF((float)point2.X, (float)point2.Y);
            PointF pointF2 = new PointF((float)point3.X, (float)point3.Y);
            PointF[] pointFs = { pointF, pointF1, pointF2};
            FillPolygon(brush, pointFs, FillMode.Alternate);
        }
        /// <summary>
        ///xy
        /// </summary>
        public void DrawWireframe(Object3D Object3D)
        {
            // Each geometry is read as a triangle list. Indexes.Count must be a multiple of 3, or
            // the reads at i + 1 and i + 2 run past the end of the list.
            foreach(Geometry3D geometry3D in Object3D.GetGeometries())
            {
                for (int i = 0; i < geometry3D.Indexes.Count; i += 3)
                {
                    // Z is dropped here, which gives a view straight down the Z axis.
                    Point2D point1 = new Point2D(geometry3D.Coords[geometry3D.Indexes[i]].X, geometry3D.Coords[geometry3D.Indexes[i]].Y);
                    Point2D point2 = new Point2D(geometry3D.Coords[geometry3D.Indexes[i + 1]].X, geometry3D.Coords[geometry3D.Indexes[i + 1]].Y);
                    Point2D point3 = new Point2D(geometry3D.Coords[geometry3D.Indexes[i + 2]].X, geometry3D.Coords[geometry3D.Indexes[i + 2]].Y);
                    DrawTriangleOutline(Pens.Black, point1, point2, point3);
                }
            }
        }
        /// <summary>
        /// xy
        /// </summary>
        public void FillFaceSet(IndexedFaceSet facesets)
        {
            using SolidBrush brush = new SolidBrush(Color.FromArgb(50, Color.Blue));
            // The brush has alpha 50 out of 255, so triangles drawn over each other darken where
            // they overlap. Each triangle is filled first and then outlined in opaque blue, so its
            // edges stay visible over the fill.
            for (int i = 0; i < facesets.Indexes.Count; i += 3)
            {
                Point2D point1 = new Point2D(facesets.Coords[facesets.Indexes[i]].X, facesets.Coords[facesets.Indexes[i]].Y);
                Point2D point2 = new Point2D(facesets.Coords[facesets.Indexes[i + 1]].X, facesets.Coords[facesets.Indexes[i + 1]].Y);
                Point2D point3 = new Point2D(facesets.Coords[facesets.Indexes[i + 2]].X, facesets.Coords[facesets.Indexes[i + 2]].Y);
                FillTriangle(brush, point1, point2, point3);
                DrawTriangleOutline(Pens.Blue, point1, point2, point3);
            }
        }
        #endregion

        #region ortho
        public void DrawPoints(PunktCollection col, double scale)
        {
            foreach (Punkt p in col)
            {
                DrawPointAxes(p, scale);
            }
        }
        /// <summary>
        /// xz
        /// </summary>
        public void DrawPointsXZ(PunktCollection col, double scale)
        {
            foreach (Punkt p in col)
            {
                DrawPointAxesXZ(p, scale);
            }
        }
        /// <summary>
        ///xy
        ///</summary>
        void DrawPointAxes(Punkt punkt, double scale)
        {
            // The arrow length is divided by the scale so that the cross keeps a steady on-screen
            // size as the zoom changes. For example, a scale of 1 gives 55 units and a scale of 2
            // gives 27.5. A scale of 0 gives an infinite length in double arithmetic rather than
            // an exception.
            double cross_l = 55 / scale;
            Point2D p = new Point2D(punkt.Location.X, punkt.Location.Y);
            Point2D pEndz = new Point2D(p.X + punkt.OrtZ.X * cross_l, p.Y + punkt.OrtZ.Y * cross_l);
            Point2D pEndx = new Point2D(p.X + punkt.OrtX.X * cross_l, p.Y + punkt.OrtX.Y * cross_l);
            // The third axis is not stored, so it is derived as OrtZ × OrtX. Red marks X, green
            // marks this derived Y, and blue marks Z.
            Priteza.Geom3D.Vector3D orty = punkt.OrtZ.VectorProduct(punkt.OrtX);
            Point2D Endy = new Point2D(p.X + orty.X * cross_l, p.Y + orty.Y * cross_l);
            DrawArrow(p, pEndx, cross_l, Color.Red);
            DrawArrow(p, Endy, cross_l, Color.Green);
            DrawArrow(p, pEndz, cross_l, Color.Blue);
        }
        /// <summary>
        /// xz
        /// </summary>
        void DrawPointAxesXZ(Punkt punkt, double scale)
        {
            double cross_l = 55 / scale;
            // This is the same construction as DrawPointAxes, but Location.Z and each axis' Z
            // component fill the vertical slot.
            Point2D p = new Point2D(punkt.Location.X, punkt.Location.Z);
            Point2D pEndz = new Point2D(p.X + punkt.OrtZ.X * cross_l, p.Y + punkt.OrtZ.Z * cross_l);
            Point2D pEndx = new Point2D(p.X + punkt.OrtX.X * cross_l, p.Y + punkt.OrtX.Z * cross_l);
            Priteza.Geom3D.Vector3D orty = punkt.OrtZ.VectorProduct(punkt.OrtX);
            Point2D Endy = new Point2D(p.X + orty.X * cross_l, p.Y + orty.Z * cross_l);
            DrawArrow(p, pEndx, cross_l, Color.Red);
            DrawArrow(p, Endy, cross_l, Color.Green);
            DrawArrow(p, pEndz, cross_l, Color.Blue);
        }
        public void DrawArrow(Point2D start, Point2D end, double arrowLength, Color color)
        {
            using Pen pen = new Pen(color, 3);
            DrawLine(pen, start, end);
            GeneralPath generalPath = new GeneralPath();
            generalPath.MoveTo(end);
            double length = 0.5;
            double angle = 0.3;
            // The head is built from two copies of the start-to-end vector. Each copy goes through
            // Normal(), is reversed, is scaled by 0.5 and is turned by +0.3 or -0.3. Adding each
            // result to the end gives the two back corners of a closed triangle that has its tip
            // at end.
            Priteza.Geom2D.Vector2D vec1 = new Vector2D(start, end);
            Priteza.Geom2D.Vector2D vec2 = new Vector2D(start, end);
            vec1.Normal();
            vec2.Normal();
            vec1 = -vec1 * length;
            vec1 = vec1.Rotate(angle);
            vec2= -vec2 * length;
            vec2 = vec2.Rotate(-angle);
            generalPath.LineTo(end + vec1);
            generalPath.LineTo(end + vec2);
            generalPath.ClosePath();
            using SolidBrush brush = new SolidBrush(color);
            // A null pen draws the head as fill only, in the arrow's colour.
            DrawShape(generalPath, null, brush);
        }
        public void DrawVerticalLine(double mouseLocation, int high, int wide)
        {
            // Only the Y values of the two transformed points are kept, because both X values are
            // overwritten with mouseLocation. The result is a vertical line from the transformed
            // high position to the transformed wide position.
            Point2D p1 = TransformCursorPosition(0, high);
            Point2D p2 = TransformCursorPosition(0, wide);
            p1.X = mouseLocation;
            p2.X = mouseLocation;
            this.DrawLine(Pens.Red, p1, p2);
        }
        #endregion

        #region ResultData
        public void DrawCircle(Point2D center, double radius,Color color)
        {
            using SolidBrush brush=new SolidBrush(color);
            // Ellipse2D takes a bounding box given as left, top, width and height. For example,
            // center (10, 20) with radius 5 gives (5, 15, 10, 10). The outline is always green,
            // whatever color is passed.
            DrawShape(new Ellipse2D(center.X - radius, center.Y - radius, radius * 2, radius * 2), Pens.Green,brush);
        }

        /// <summary>
        /// xz
        /// </summary>
        public void DrawWireframeXZ(Object3D Object3D)
        {
            foreach (Geometry3D geometry3D in Object3D.GetGeometries())
            {
                for (int i = 0; i < geometry3D.Indexes.Count; i += 3)
                {
                    // This is the XZ counterpart of DrawWireframe, with Z taking the place of Y.
                    Point2D point1 = new Point2D(geometry3D.Coords[geometry3D.Indexes[i]].X, geometry3D.Coords[geometry3D.Indexes[i]].Z);
                    Point2D point2 = new Point2D(geometry3D.Coords[geometry3D.Indexes[i + 1]].X, geometry3D.Coords[geometry3D.Indexes[i + 1]].Z);
                    Point2D point3 = new Point2D(geometry3D.Coords[geometry3D.Indexes[i + 2]].X, geometry3D.Coords[geometry3D.Indexes[i + 2]].Z);
                    DrawTriangleOutline(Pens.Black, point1, point2, point3);
                }
            }
        }

        /// <summary>
        /// xz
        /// </summary>
        public void FillFaceSetXZ(IndexedFaceSet facesets)
        {
            using SolidBrush brush = new SolidBrush(Color.FromArgb(50, Color.Blue));
            // This is the XZ counterpart of FillFaceSet, with the same translucent fill and the
            // same blue outline per triangle.
            for (int i = 0; i < facesets.Indexes.Count; i += 3)
            {
                Point2D point1 = new Point2D(facesets.Coords[facesets.Indexes[i]].X, facesets.Coords[facesets.Indexes[i]].Z);
                Point2D point2 = new Point2D(facesets.Coords[facesets.Indexes[i + 1]].X, facesets.Coords[facesets.Indexes[i + 1]].Z);
                Point2D point3 = new Point2D(facesets.Coords[facesets.Indexes[i + 2]].X, facesets.Coords[facesets.Indexes[i + 2]].Z);
                FillTriangle(brush, point1, point2, point3);
                DrawTriangleOutline(Pens.Blue, point1, point2, point3);
            }
        }
        #endregion

    }
}
