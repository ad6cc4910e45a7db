/*
 * A Windows Forms control that previews an Object3D as a fitted, flat-shaded or textured triangle
 * picture, turned by left-drag and zoomed by the mouse wheel. OnPaint rebuilds everything on each
 * repaint: it rotates the object by pan and tilt, gathers the triangles of every material object,
 * and fits their bounding box to the control. It then sorts the triangles back to front and fills
 * each one with an affinely mapped texture or a shaded solid color. Texture files are loaded per
 * paint and disposed afterward. The checkerboard shown when ShowMapping is on is kept until the
 * control is disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.UI
{
    public class MappingPreviewControl : Control
    {
        public enum ReferenceSize
        {
            Default
        }

        /// <summary>
        /// Starting view: pan of minus 30 degrees, tilt of 22.5 degrees.
        /// </summary>
        private const double DefaultPan = -Math.PI / 6, DefaultTilt = Math.PI / 8;

        private Object3D m_object;
        private double m_pan = DefaultPan, m_tilt = DefaultTilt;
        /// <summary>
        /// m_defaultDistance is the distance at which the model fills 85% of the control.
        /// m_distance is the zoomed distance, and their ratio scales the picture. Reset copies the
        /// default back.
        /// </summary>
        private float m_defaultDistance = 1000, m_distance = 1000;
        private ReferenceSize m_referenceSize = ReferenceSize.Default;
        private Point m_dragFrom;
        private bool m_dragging;
        private Bitmap m_checker;

        public MappingPreviewControl()
        {
            // Double-buffered user painting avoids flicker. ResizeRedraw matters because the fit
            // depends on the control size.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public bool ShowMapping { get; set; }

        public void SetObjectToRender(Object3D object3D)
        {
            m_object = object3D;
            Invalidate();
        }

        public void SetCameraDistance(float distance)
        {
            // Clamped to at least 1, e.g. 0 becomes 1, and it also resets the current zoom. Later
            // zoom steps only multiply by a positive factor, so the distance stays positive.
            m_defaultDistance = m_distance = Math.Max(1, distance);
            Invalidate();
        }

        public void SetReferenceSize(ReferenceSize referenceSize)
        {
            m_referenceSize = referenceSize;
            Invalidate();
        }

        public void Reset()
        {
            m_pan = DefaultPan;
            m_tilt = DefaultTilt;
            m_distance = m_defaultDistance;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only the left button starts an orbit. Focus lets the control receive mouse wheel
            // events.
            m_dragging = e.Button == MouseButtons.Left;
            m_dragFrom = e.Location;
            Focus();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!m_dragging)
                return;
            // 0.01 radian per pixel, so a 100-pixel drag turns about 1 radian. Pan is unbounded.
            // Tilt is clamped to ±π/2 so the view cannot roll over the top. Moving m_dragFrom
            // makes each move add only its own delta.
            m_pan += (e.X - m_dragFrom.X) * 0.01;
            m_tilt = Math.Max(-Math.PI / 2, Math.Min(Math.PI / 2, m_tilt + (e.Y - m_dragFrom.Y) * 0.01));
            m_dragFrom = e.Location;
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            m_dragging = false;
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            // One forward notch (Delta 120) divides the distance by 1.1, so 1000 becomes about 909
            // and the picture grows by 10%. A backward notch multiplies the distance by 1.1.
            m_distance = (float)(m_distance * Math.Pow(1.1, -e.Delta / 120.0));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(BackColor);
            // Nothing is drawn without an object or with a control smaller than 2 pixels.
            if (m_object == null || Width < 2 || Height < 2)
                return;
            // The view: turned by pan about Z, then tilted about X; screen X right, Z up, Y into the screen.
            Matrix4D view = Matrix4D.BuildRotationZ(-m_pan) * Matrix4D.BuildRotationX(m_tilt);
            var triangles = new List<Triangle>();
            // The bounding box is in the screen plane: each PointF holds view X in X and view Z in
            // Y.
            var min = new PointF(float.MaxValue, float.MaxValue);
            var max = new PointF(float.MinValue, float.MinValue);
            // Each material object's points are put through the matrix passed to the callback,
            // which is visited starting from view. Objects without geometry add nothing.
            m_object.VisitMaterialObjects(view, (materialObject, matrix) =>
            {
                Geometry3D geometry = materialObject.Geometry;
                if (geometry == null)
                    return;
                var points = new Point3D[geometry.Coords.Count];
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = matrix.Transform(geometry.GetPoint(i));
                    min = new PointF((float)Math.Min(min.X, points[i].X), (float)Math.Min(min.Y, points[i].Z));
                    max = new PointF((float)Math.Max(max.X, points[i].X), (float)Math.Max(max.Y, points[i].Z));
                }
                var textureCoords = (geometry as IndexedFaceSet)?.TextureCoords;
                // Indexes are read three at a time as triangles, and a leftover one or two are
                // ignored. Texture coordinates exist only for an IndexedFaceSet. A vertex without
                // one keeps (0,0).
                for (int i = 0; i + 2 < geometry.Indexes.Count; i += 3)
                {
                    var triangle = new Triangle { Material = materialObject.Material, Points = new Point3D[3], TextureCoords = new PointF[3] };
                    for (int k = 0; k < 3; k++)
                    {
                        int index = geometry.Indexes[i + k];
                        triangle.Points[k] = points[index];
                        if (textureCoords != null && index < textureCoords.Count)
                            triangle.TextureCoords[k] = new PointF(textureCoords[index].X, textureCoords[index].Y);
                    }
                    triangles.Add(triangle);
                }
            });
            // If no triangles were gathered, the cleared background is all that shows.
            if (triangles.Count == 0)
                return;
            // The larger side of the box, floored at 1e-6 so a point-sized model does not divide
            // by zero. Example: a 400×300 control, extent 10 and equal distances give 0.85·300/10
            // = 25.5 pixels per unit, or 51 at half the distance.
            double extent = Math.Max(Math.Max(max.X - min.X, max.Y - min.Y), 1e-6);
            double scale = 0.85 * Math.Min(Width, Height) / extent * m_defaultDistance / m_distance;
            PointF center = new PointF((min.X + max.X) / 2, (min.Y + max.Y) / 2);
            // Sorts by Depth descending, so farther triangles are painted first and nearer ones
            // cover them.
            triangles.Sort((a, b) => b.Depth.CompareTo(a.Depth));
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            var textures = new Dictionary<string, Image>();
            try
            {
                foreach (Triangle triangle in triangles)
                {
                    var screen = new PointF[3];
                    for (int k = 0; k < 3; k++)
                        screen[k] = new PointF((float)(Width / 2 + (triangle.Points[k].X - center.X) * scale), (float)(Height / 2 - (triangle.Points[k].Z - center.Y) * scale));
                    Vector3D normal = IndexedFaceSet.GetNormal(triangle.Points[0], triangle.Points[1], triangle.Points[2]);
                    // Brightness depends on how squarely the face points along Y: 1.0 when facing
                    // the viewer and 0.35 when edge-on. Abs lights both windings alike.
                    double light = 0.35 + 0.65 * Math.Abs(normal.Y);
                    Color color = triangle.Material?.Color ?? Color.LightGray;
                    Image texture = GetTexture(triangle.Material, textures);
                    // A solid fill is used when there is no texture or the mapping is degenerate.
                    // Example: color (200,100,50) at light 0.5 is drawn as (100,50,25).
                    if (texture == null || !FillTextured(e.Graphics, texture, screen, triangle.TextureCoords))
                    {
                        using (var brush = new SolidBrush(Color.FromArgb((int)(color.R * light), (int)(color.G * light), (int)(color.B * light))))
                            e.Graphics.FillPolygon(brush, screen);
                        continue;
                    }
                    // Shades a textured triangle with translucent black, alpha 160·(1−light): 0 at
                    // full light, 104 at the 0.35 minimum.
                    using (var shade = new SolidBrush(Color.FromArgb((int)(160 * (1 - light)), Color.Black)))
                        e.Graphics.FillPolygon(shade, screen);
                }
            }
            finally
            {
                // Only images loaded from files are in the dictionary. The checker bitmap is never
                // stored here, so it survives for later paints.
                foreach (Image image in textures.Values)
                    image?.Dispose();
            }
        }

        /// <summary>
        /// Loads each texture file once per paint and caches it by file name. A failed load is
        /// cached as null, so a bad file is attempted only once per paint. Without a usable image,
        /// the method returns the checkerboard when ShowMapping is on and null otherwise.
        /// </summary>
        private Image GetTexture(Material material, Dictionary<string, Image> textures)
        {
            string file = material?.TextureFileName;
            if (file != null)
            {
                Image image;
                if (!textures.TryGetValue(file, out image))
                {
                    try
                    {
                        using (var stream = material.DiffuseMap.GetStream())
                            image = new Bitmap(stream);
                    }
                    catch (Exception)
                    {
                        image = null;
                    }
                    textures[file] = image;
                }
                if (image != null)
                    return image;
            }
            if (!ShowMapping)
                return null;
            if (m_checker == null)
            {
                // Built once: a 64×64 bitmap of 8×8 squares.
                m_checker = new Bitmap(64, 64);
                using (Graphics g = Graphics.FromImage(m_checker))
                {
                    g.Clear(Color.White);
                    for (int x = 0; x < 8; x++)
                        for (int y = x % 2; y < 8; y += 2)
                            g.FillRectangle(Brushes.SteelBlue, x * 8, y * 8, 8, 8);
                }
            }
            return m_checker;
        }

        /// <summary>
        /// Finds the affine map that sends each texture-pixel corner t[k] to screen[k] and uses it
        /// as the brush transform. It returns false when the texture corners are collinear (det
        /// near 0), for example all (0,0). Example: t = (0,0), (64,0), (0,64) mapped to (10,10),
        /// (42,10), (10,42) gives a11 = a22 = 0.5, a12 = a21 = 0, dx = dy = 10.
        /// </summary>
        private static bool FillTextured(Graphics graphics, Image texture, PointF[] screen, PointF[] uv)
        {
            var t = new PointF[3];
            for (int k = 0; k < 3; k++)
                t[k] = new PointF(uv[k].X * texture.Width, (1 - uv[k].Y) * texture.Height);
            float e1x = t[1].X - t[0].X, e1y = t[1].Y - t[0].Y, e2x = t[2].X - t[0].X, e2y = t[2].Y - t[0].Y;
            float f1x = screen[1].X - screen[0].X, f1y = screen[1].Y - screen[0].Y, f2x = screen[2].X - screen[0].X, f2y = screen[2].Y - screen[0].Y;
            float det = e1x * e2y - e2x * e1y;
            if (Math.Abs(det) < 1e-6)
                return false;
            float a11 = (f1x * e2y - f2x * e1y) / det, a12 = (f2x * e1x - f1x * e2x) / det;
            float a21 = (f1y * e2y - f2y * e1y) / det, a22 = (f2y * e1x - f1y * e2x) / det;
            float dx = screen[0].X - a11 * t[0].X - a12 * t[0].Y, dy = screen[0].Y - a21 * t[0].X - a22 * t[0].Y;
            // Tile mode repeats the texture for coordinates outside 0 to 1.
            using (var brush = new TextureBrush(texture, WrapMode.Tile))
            {
                // GDI+ computes x' = m11·x + m21·y + dx, so a21 and a12 are passed swapped to get
                // x' = a11·x + a12·y + dx.
                brush.Transform = new Matrix(a11, a21, a12, a22, dx, dy);
                graphics.FillPolygon(brush, screen);
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            // The checker bitmap belongs to the control and is released here, not after each
            // paint.
            if (disposing)
                m_checker?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// One projected triangle, with its material and per-vertex texture coordinates.
        /// </summary>
        private class Triangle
        {
            public Material Material;
            public Point3D[] Points;
            public PointF[] TextureCoords;

            public double Depth
            {
                // The sum of the three view Y values, with larger values lying farther into the
                // screen. A sum orders triangles the same way an average would.
                get { return Points[0].Y + Points[1].Y + Points[2].Y; }
            }
        }
    }
}
