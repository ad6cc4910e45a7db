// Stands in for the 3D engine (the real-time renderer behind Priteza3D.Exporter): a plain GDI+ renderer of the
// meshes the wrapper hands it. Faces are drawn far ones first (painter's algorithm), flat shaded from the material
// colour and a simple light, for a perspective or parallel Priteza.Geom3D.Camera; the GUI primitives are drawn
// over them; pictures of any size are rendered offscreen into a Bitmap; picks are ray tests against the same faces.

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;

namespace Priteza3D.Exporter
{
    /// <summary>
    /// Object groups are kept by key together with their initial matrix, and every geometry change
    /// sets facesOutdated. The triangle list is rebuilt only on the next Draw or Pick while no
    /// batch is open, so inside a batch the old faces are still used. Group visibility and the
    /// parent chain's Visible or Hidden flags are read afresh on each call. Draw culls back faces
    /// and fully transparent faces, shades them, clips them at the near plane, fills them farthest
    /// mean depth first (outlining opaque ones), and then draws the GUI primitives by ZOrder. Pick
    /// casts the ray through the pixel centre against those same faces with a Möller–Trumbore test,
    /// and treats each Light as a sphere of radius at least 50.
    /// </summary>
    public class RealTime3DExporter : AbstractWrapperObjectAccepter
    {
        private static readonly Vector3D TopLight = new Vector3D(0.3, 0.5, 1) / new Vector3D(0.3, 0.5, 1).Length();

        private readonly Dictionary<AbstractChild, ObjectGroup> groups = new Dictionary<AbstractChild, ObjectGroup>();
        private readonly List<ICommonLightPropertiesProvider> lights = new List<ICommonLightPropertiesProvider>();
        private readonly List<GuiElement> guiElements = new List<GuiElement>();
        private List<Face> faces = new List<Face>();
        private bool facesOutdated;
        private int batchDepth;
        private Camera camera;
        private Sun sun;

        public RealTime3DExporter()
        {
            BackColor = Color.FromArgb(90, 96, 110);
        }

        public Color BackColor { get; set; }

        public OffscreenFrameRefiningMode OffscreenFrameRefiningMode { get; set; }

        public int MaxSaveImageTileWidth
        {
            get { return 4096; }
        }

        public int MaxSaveImageTileHeight
        {
            get { return 4096; }
        }

        #region Accepter

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association)
        {
            AddObjectGroup(geometry, association, null);
        }

        public override void AddObjectGroup(WrapperObjectCollection geometry, AbstractChild association, ITransform3D initialTransform)
        {
            groups[association] = new ObjectGroup { Objects = geometry, Initial = initialTransform?.BuildMatrix() ?? new Matrix4D(), Visible = true };
            facesOutdated = true;
        }

        public override bool Contains(AbstractChild key)
        {
            return key != null && groups.ContainsKey(key);
        }

        public override void RemoveObjectGroupByKey(AbstractChild key)
        {
            facesOutdated |= groups.Remove(key);
        }

        public override bool UpdateObjectGroupVisibilityByKey(AbstractChild key, bool visible)
        {
            ObjectGroup group;
            if (!groups.TryGetValue(key, out group))
            {
                return false;
            }
            group.Visible = visible;
            return true;
        }

        public override bool CheckVisibility(AbstractChild key)
        {
            ObjectGroup group;
            return groups.TryGetValue(key, out group) && group.Visible && IsShown(key);
        }

        public override void TransformObjectGroupByKey(AbstractChild key, ITransform3D initialTransform)
        {
            ObjectGroup group;
            if (groups.TryGetValue(key, out group))
            {
                group.Objects.Transform = initialTransform;
                facesOutdated = true;
            }
        }

        public override void RemoveAll()
        {
            groups.Clear();
            facesOutdated = true;
        }

        public override void AddLight(ICommonLightPropertiesProvider light)
        {
            if (!lights.Contains(light))
            {
                lights.Add(light);
            }
        }

        public override bool ContainsLight(ICommonLightPropertiesProvider light)
        {
            return lights.Contains(light);
        }

        public override bool RemoveLight(ICommonLightPropertiesProvider light)
        {
            return lights.Remove(light);
        }

        public override void RemoveAllLights()
        {
            lights.Clear();
        }

        public override void SetCamera(Camera camera)
        {
            this.camera = camera;
        }

        public override void SetSun(Sun sun)
        {
            this.sun = sun;
        }

        public override void SetSky(Sky sky)
        {
        }

        public override bool BeginOperationsBatch(bool? significantChange)
        {
            return ++batchDepth == 1;
        }

        public override void EndOperationsBatch()
        {
            batchDepth = Math.Max(0, batchDepth - 1);
        }

        #endregion

        public void AddGuiElement(GuiElement element)
        {
            if (element != null && !guiElements.Contains(element))
            {
                guiElements.Add(element);
            }
        }

        public void RemoveGuiElement(GuiElement element)
        {
            guiElements.Remove(element);
        }

        public void Draw(Graphics g, Size size, Camera camera)
        {
            g.Clear(BackColor);
            Projection view = Projection.Create(camera ?? this.camera, size);
            if (view == null)
            {
                return;
            }
            var polygons = new List<Tuple<double, PointF[], Color>>();
            foreach (Face face in VisibleFaces(view))
            {
                AddPolygon(polygons, view, face.Points, Shade(face, view));
            }
            FillPolygons(g, polygons, true);
            foreach (GuiPrimitive primitive in guiElements.SelectMany(e => e.Primitives).Where(p => p.IsEnabled).OrderBy(p => p.ZOrder).ToList())
            {
                DrawPrimitive(g, view, primitive);
            }
        }

        // An offscreen picture of width × height pixels.
        public Bitmap Render(int width, int height, Camera camera)
        {
            Bitmap bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = OffscreenFrameRefiningMode == OffscreenFrameRefiningMode.Antialiased ? SmoothingMode.AntiAlias : SmoothingMode.None;
                Draw(g, bitmap.Size, camera);
            }
            return bitmap;
        }

        // The nearest face drawn at pixel (x, y) that filter accepts (given the key and the picked object), or the
        // light whose source the ray passes.
        public bool Pick(Camera camera, Size size, int x, int y, Func<AbstractChild, object, bool> filter, out PickInfo pick)
        {
            pick = null;
            Projection view = Projection.Create(camera ?? this.camera, size);
            if (view == null)
            {
                return false;
            }
            Point3D origin;
            Vector3D direction;
            view.GetRay(x, y, out origin, out direction);
            double best = double.MaxValue;
            foreach (Face face in VisibleFaces(view))
            {
                double t = Intersect(origin, direction, face.Points);
                if (t < best && view.Depth(origin + direction * t) >= view.Near && (filter == null || filter(face.Key, face.PickObject)))
                {
                    best = t;
                    pick = new PickInfo(face.Key, face.PickObject, origin + direction * t, t);
                }
            }
            foreach (Light light in lights.OfType<Light>())
            {
                Vector3D toLight = light.Position - origin;
                double t = toLight * direction;
                double radius = Math.Max(light.SourceRadius, 50);
                if (t > 0 && t < best && (toLight - direction * t).Length() <= radius && IsShown(light) && (filter == null || filter(light, light)))
                {
                    best = t;
                    pick = new PickInfo(light, light, origin + direction * t, t);
                }
            }
            return pick != null;
        }

        private IEnumerable<Face> VisibleFaces(Projection view)
        {
            if (facesOutdated && batchDepth == 0)
            {
                faces = BuildFaces();
                facesOutdated = false;
            }
            foreach (KeyValuePair<AbstractChild, ObjectGroup> pair in groups)
            {
                pair.Value.Shown = pair.Value.Visible && IsShown(pair.Key);
            }
            return faces.Where(f => f.Group.Shown && f.Color.A > 0 && view.Faces(f.Points[0], f.Normal));
        }

        private List<Face> BuildFaces()
        {
            List<Face> result = new List<Face>();
            foreach (KeyValuePair<AbstractChild, ObjectGroup> pair in groups)
            {
                Matrix4D matrix = pair.Value.Objects.Transform.BuildMatrix() * pair.Value.Initial;
                foreach (WrapperObject wrapperObject in pair.Value.Objects)
                {
                    Color color = ColorOf(wrapperObject.Material);
                    Point3D[] points = new Point3D[wrapperObject.Points.Length];
                    for (int i = 0; i < points.Length; i++)
                    {
                        points[i] = matrix.Transform(wrapperObject.GetPoint(i));
                    }
                    for (int i = 0; i + 2 < wrapperObject.IndexesCount; i += 3)
                    {
                        Point3D[] corners = { points[wrapperObject.Indexes[i]], points[wrapperObject.Indexes[i + 1]], points[wrapperObject.Indexes[i + 2]] };
                        Vector3D normal = (corners[1] - corners[0]).VectorProduct(corners[2] - corners[0]);
                        if (normal.Length() > 1e-9)
                        {
                            result.Add(new Face { Points = corners, Normal = normal / normal.Length(), Color = color, Group = pair.Value, Key = pair.Key, PickObject = wrapperObject.PickObject });
                        }
                    }
                }
            }
            return result;
        }

        private static bool IsShown(AbstractChild key)
        {
            for (AbstractChild item = key; item != null; item = item.Parent)
            {
                if (!item.Visible || (item as RoomElement)?.Hidden == true)
                {
                    return false;
                }
            }
            return true;
        }

        private static Color ColorOf(Material material)
        {
            Color color = material?.Color ?? Color.LightGray;
            int alpha = (int)Math.Round(color.A * (1 - Math.Max(0, Math.Min(1, material?.Transparency ?? 0))));
            return Color.FromArgb(alpha, color.R, color.G, color.B);
        }

        private Color Shade(Face face, Projection view)
        {
            double light = 0.4 + 0.35 * Math.Max(0, -(face.Normal * view.Forward)) + 0.25 * Math.Max(0, face.Normal * TopLight);
            if (sun != null && sun.Enabled)
            {
                light += 0.15 * Math.Max(0, -(face.Normal * sun.Direction));
            }
            light = Math.Min(1, light);
            Color c = face.Color;
            return Color.FromArgb(c.A, (int)(c.R * light), (int)(c.G * light), (int)(c.B * light));
        }

        private static void AddPolygon(List<Tuple<double, PointF[], Color>> polygons, Projection view, IList<Point3D> points, Color color)
        {
            List<Point3D> clipped = new List<Point3D>();
            for (int i = 0; i < points.Count; i++)
            {
                Point3D a = view.ToCamera(points[i]), b = view.ToCamera(points[(i + 1) % points.Count]);
                if (a.Z >= view.Near)
                {
                    clipped.Add(a);
                }
                if ((a.Z >= view.Near) != (b.Z >= view.Near))
                {
                    clipped.Add(a + (b - a) * ((view.Near - a.Z) / (b.Z - a.Z)));
                }
            }
            if (clipped.Count >= 3)
            {
                polygons.Add(Tuple.Create(clipped.Average(p => p.Z), clipped.Select(view.ToScreen).ToArray(), color));
            }
        }

        private static void FillPolygons(Graphics g, List<Tuple<double, PointF[], Color>> polygons, bool closeCracks)
        {
            var tools = new Dictionary<Color, Tuple<SolidBrush, Pen>>();
            try
            {
                foreach (Tuple<double, PointF[], Color> polygon in polygons.OrderByDescending(p => p.Item1))
                {
                    Tuple<SolidBrush, Pen> tool;
                    if (!tools.TryGetValue(polygon.Item3, out tool))
                    {
                        tool = Tuple.Create(new SolidBrush(polygon.Item3), new Pen(polygon.Item3));
                        tools.Add(polygon.Item3, tool);
                    }
                    g.FillPolygon(tool.Item1, polygon.Item2);
                    if (closeCracks && polygon.Item3.A == 255)
                    {
                        g.DrawPolygon(tool.Item2, polygon.Item2);
                    }
                }
            }
            finally
            {
                foreach (Tuple<SolidBrush, Pen> tool in tools.Values)
                {
                    tool.Item1.Dispose();
                    tool.Item2.Dispose();
                }
            }
        }

        private static void DrawPrimitive(Graphics g, Projection view, GuiPrimitive primitive)
        {
            using (Pen pen = new Pen(primitive.Color, 2))
            {
                if (primitive is ColoredLines3DPrimitive lines)
                {
                    if (lines.DashWidth > 0)
                    {
                        pen.DashPattern = new float[] { lines.DashWidth, lines.DashWidth };
                    }
                    foreach (StreightLine3D line in lines.Lines)
                    {
                        DrawSegment(g, pen, view, line.P1, line.P2);
                    }
                }
                else if (primitive is ColoredCircle3DPrimitive circle)
                {
                    Vector3D normal = circle.IsCameraFaced ? view.Forward : circle.Normal;
                    Vector3D u = Math.Abs(normal.Z) < 0.9 ? normal.VectorProduct(Vector3D.OrtZ) : normal.VectorProduct(Vector3D.OrtX);
                    u.Normalize();
                    Vector3D v = normal.VectorProduct(u);
                    v.Normalize();
                    int segments = Math.Max(3, circle.NumberSegments);
                    for (int i = 0; i < segments; i++)
                    {
                        double a0 = 2 * Math.PI * i / segments, a1 = 2 * Math.PI * (i + 1) / segments;
                        DrawSegment(g, pen, view, circle.Center + (u * Math.Cos(a0) + v * Math.Sin(a0)) * circle.Radius, circle.Center + (u * Math.Cos(a1) + v * Math.Sin(a1)) * circle.Radius);
                    }
                }
                else if (primitive is BoundingBoxPrimitive box && box.BoundingBox != null && !box.BoundingBox.IsEmpty)
                {
                    Point3D[] c = box.BoundingBox.CornerPoints.ToArray();
                    for (int i = 0; i < 4; i++)
                    {
                        DrawSegment(g, pen, view, c[i], c[(i + 1) % 4]);
                        DrawSegment(g, pen, view, c[i + 4], c[(i + 1) % 4 + 4]);
                        DrawSegment(g, pen, view, c[i], c[i + 4]);
                    }
                }
                else if (primitive is GeometryPrimitive geometryPrimitive && geometryPrimitive.Geometry != null)
                {
                    Geometry3D geometry = geometryPrimitive.Geometry;
                    Matrix4D matrix = geometryPrimitive.Transform.BuildMatrix();
                    var polygons = new List<Tuple<double, PointF[], Color>>();
                    for (int i = 0; i + 2 < geometry.Indexes.Count; i += 3)
                    {
                        Point3D[] corners = { matrix.Transform(geometry.GetPoint(geometry.Indexes[i])), matrix.Transform(geometry.GetPoint(geometry.Indexes[i + 1])), matrix.Transform(geometry.GetPoint(geometry.Indexes[i + 2])) };
                        AddPolygon(polygons, view, corners, primitive.Color);
                    }
                    FillPolygons(g, polygons, false);
                }
                else if (primitive is BillboardPrimitive billboard)
                {
                    DrawBillboard(g, view, billboard);
                }
            }
        }

        private static void DrawBillboard(Graphics g, Projection view, BillboardPrimitive billboard)
        {
            Point3D center = view.ToCamera(billboard.Position);
            if (center.Z < view.Near)
            {
                return;
            }
            PointF middle = view.ToScreen(center);
            PointF corner = view.ToScreen(center + new Vector3D(billboard.Width / 2.0, billboard.Height / 2.0, 0));
            float halfWidth = Math.Abs(corner.X - middle.X), halfHeight = Math.Abs(corner.Y - middle.Y);
            RectangleF rectangle = new RectangleF(middle.X - halfWidth, middle.Y - halfHeight, 2 * halfWidth, 2 * halfHeight);
            using (SolidBrush back = new SolidBrush(billboard.BackgroundColor))
            {
                g.FillRectangle(back, rectangle);
            }
            if (!string.IsNullOrEmpty(billboard.Text) && rectangle.Height > 2)
            {
                using (Font font = new Font(billboard.Font?.FontFamily ?? FontFamily.GenericSansSerif, Math.Max(1, rectangle.Height * 0.6f), GraphicsUnit.Pixel))
                using (SolidBrush fore = new SolidBrush(billboard.ForegroundColor))
                using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    g.DrawString(billboard.Text, font, fore, rectangle, format);
                }
            }
        }

        private static void DrawSegment(Graphics g, Pen pen, Projection view, Point3D p1, Point3D p2)
        {
            Point3D a = view.ToCamera(p1), b = view.ToCamera(p2);
            if (a.Z < view.Near && b.Z < view.Near)
            {
                return;
            }
            if (a.Z < view.Near)
            {
                a = a + (b - a) * ((view.Near - a.Z) / (b.Z - a.Z));
            }
            else if (b.Z < view.Near)
            {
                b = b + (a - b) * ((view.Near - b.Z) / (a.Z - b.Z));
            }
            g.DrawLine(pen, view.ToScreen(a), view.ToScreen(b));
        }

        private static double Intersect(Point3D origin, Vector3D direction, Point3D[] triangle)
        {
            Vector3D e1 = triangle[1] - triangle[0], e2 = triangle[2] - triangle[0];
            Vector3D p = direction.VectorProduct(e2);
            double det = e1 * p;
            if (Math.Abs(det) < 1e-12)
            {
                return double.MaxValue;
            }
            Vector3D s = origin - triangle[0];
            double u = s * p / det;
            Vector3D q = s.VectorProduct(e1);
            double v = direction * q / det;
            double t = e2 * q / det;
            return u < 0 || v < 0 || u + v > 1 || t <= 0 ? double.MaxValue : t;
        }

        private sealed class ObjectGroup
        {
            public WrapperObjectCollection Objects;
            public Matrix4D Initial;
            public bool Visible;
            public bool Shown;
        }

        private sealed class Face
        {
            public Point3D[] Points;
            public Vector3D Normal;
            public Color Color;
            public ObjectGroup Group;
            public AbstractChild Key;
            public object PickObject;
        }

        // The camera's view of a picture: to the camera's axes (x right, y up, z ahead), to pixels, and back as rays.
        private sealed class Projection
        {
            private Matrix4D viewMatrix;
            private Vector3D right;
            private Vector3D up;
            private Point3D eye;
            private bool parallel;
            private double scale;
            private double width;
            private double height;

            public Vector3D Forward { get; private set; }

            public double Near { get; private set; }

            public static Projection Create(Camera camera, Size size)
            {
                if (camera == null || size.Width <= 0 || size.Height <= 0)
                {
                    return null;
                }
                Vector3D up = Vector3D.OrtZ, forward = Vector3D.OrtX;
                Camera.CalculateUpForward(camera.Tilt, camera.Pan, ref up, ref forward);
                Projection view = new Projection
                {
                    viewMatrix = camera.GetViewMatrix(),
                    right = forward.VectorProduct(up),
                    up = up,
                    Forward = forward,
                    eye = camera.Location,
                    parallel = camera.Projection == Camera.ProjectionType.Parallel,
                    width = size.Width,
                    height = size.Height,
                    Near = camera.Near > 0 ? camera.Near : 10
                };
                if (view.parallel)
                {
                    double window = camera.Width > 0 ? camera.Width : (camera.Height > 0 ? camera.Height * view.width / view.height : view.width);
                    view.scale = view.width / window;
                }
                else
                {
                    view.scale = view.width / 2 / Math.Tan(camera.AngleOfView * Math.PI / 360);
                }
                return view;
            }

            public Point3D ToCamera(Point3D point)
            {
                return viewMatrix.Transform(point);
            }

            public PointF ToScreen(Point3D cameraPoint)
            {
                double s = parallel ? scale : scale / cameraPoint.Z;
                return new PointF((float)(width / 2 + cameraPoint.X * s), (float)(height / 2 - cameraPoint.Y * s));
            }

            public double Depth(Point3D point)
            {
                return (point - eye) * Forward;
            }

            public bool Faces(Point3D point, Vector3D normal)
            {
                return parallel ? normal * Forward < 0 : normal * (eye - point) > 0;
            }

            // The ray through the middle of pixel (x, y), its direction of unit length.
            public void GetRay(int x, int y, out Point3D origin, out Vector3D direction)
            {
                double dx = (x + 0.5 - width / 2) / scale, dy = (height / 2 - y - 0.5) / scale;
                if (parallel)
                {
                    origin = eye + right * dx + up * dy;
                    direction = Forward;
                }
                else
                {
                    origin = eye;
                    direction = right * dx + up * dy + Forward;
                    direction.Normalize();
                }
            }
        }
    }
}
