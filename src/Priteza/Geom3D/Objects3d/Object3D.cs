using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>
    /// A node of a 3D model: a MaterialObejct3D leaf or an Object3DGroup. Transform places the node in its
    /// parent's coordinates (row vectors: a vertex goes through its leaf's Transform first, then the groups' ones).
    /// </summary>
    [Serializable]
    public abstract class Object3D
    {
        private ITransform3D m_transform = IdentityTransform.Instance;

        public string Name { get; set; }

        public ITransform3D Transform
        {
            get { return m_transform; }
            set { m_transform = value ?? IdentityTransform.Instance; }
        }

        /// <summary>A deep copy (geometry and materials included).</summary>
        public abstract Object3D Clone();

        /// <summary>Transform, copied when it is a matrix (which can change in place).</summary>
        protected ITransform3D CloneTransform()
        {
            return Transform is Matrix4D matrix ? matrix.Clone() : Transform;
        }

        public object DeepClone()
        {
            return Clone();
        }

        /// <summary>Calls <paramref name="action"/> for every leaf with its matrix to the coordinates <paramref name="outer"/> maps to.</summary>
        public abstract void VisitMaterialObjects(Matrix4D outer, Action<MaterialObejct3D, Matrix4D> action);

        /// <summary>Moves the geometry in the node's own coordinates (inside its Transform).</summary>
        protected abstract void TransformGeometry(Matrix4D matrix);

        public void ForeachMaterialObject<T>(Action<MaterialObejct3D, T> action, T argument)
        {
            VisitMaterialObjects(new Matrix4D(), (materialObject, matrix) => action(materialObject, argument));
        }

        /// <summary>The leaves' geometries, in their own coordinates.</summary>
        public List<Geometry3D> GetGeometries()
        {
            var result = new List<Geometry3D>();
            VisitMaterialObjects(new Matrix4D(), (materialObject, matrix) =>
            {
                if (materialObject.Geometry != null)
                {
                    result.Add(materialObject.Geometry);
                }
            });
            return result;
        }

        /// <summary>The box around the geometry in the parent's coordinates (Transform applied).</summary>
        public BoundingBox CalculateBoundingBox()
        {
            return CalculateBoundingBox(IdentityTransform.Instance);
        }

        /// <summary>The box around the geometry moved by Transform, then by <paramref name="transform"/>.</summary>
        public BoundingBox CalculateBoundingBox(ITransform3D transform)
        {
            var box = new BoundingBox();
            VisitMaterialObjects(transform?.BuildMatrix() ?? new Matrix4D(), (materialObject, matrix) =>
            {
                if (materialObject.Geometry != null)
                {
                    box.Add(materialObject.Geometry.GetBoundingBox(matrix));
                }
            });
            return box;
        }

        /// <summary>Bakes Transform into the geometry and resets it to the identity.</summary>
        public void CompileTransform()
        {
            CompileTransform(IdentityTransform.Instance);
        }

        /// <summary>Bakes Transform, then <paramref name="transform"/>, into the geometry and resets Transform to the identity.</summary>
        public void CompileTransform(ITransform3D transform)
        {
            Matrix4D matrix = Transform.BuildMatrix() * (transform?.BuildMatrix() ?? new Matrix4D());
            Transform = IdentityTransform.Instance;
            TransformGeometry(matrix);
        }

        /// <summary>Turns the geometry by <paramref name="angle"/> radians about <paramref name="axis"/> through its origin.</summary>
        public void Rotate(Vector3D axis, double angle)
        {
            TransformGeometry(Matrix4D.BuildRotation(axis, angle));
        }

        /// <summary>Mirrors the geometry along <paramref name="axis"/> (in the plane through its origin normal to it).</summary>
        public void Flip(Vector3D axis)
        {
            axis.Normalize();
            double x = axis.X, y = axis.Y, z = axis.Z;
            TransformGeometry(new Matrix4D(
                1 - 2 * x * x, -2 * x * y, -2 * x * z,
                -2 * x * y, 1 - 2 * y * y, -2 * y * z,
                -2 * x * z, -2 * y * z, 1 - 2 * z * z));
        }

        /// <summary>
        /// A flat-shaded parallel view of the object onto <paramref name="plane"/>, seen from the side its Normal
        /// points to; one pixel spans <paramref name="scale"/> times the larger extent of the view.
        /// </summary>
        public Image BuildPicture(Plane plane, double scale)
        {
            Vector3D normal = plane.Normal;
            normal.Normalize();
            var triangles = new List<Tuple<double, PointF[], Color>>();
            double minU = double.MaxValue, minV = double.MaxValue, maxU = double.MinValue, maxV = double.MinValue;
            VisitMaterialObjects(new Matrix4D(), (materialObject, matrix) =>
            {
                Geometry3D geometry = materialObject.Geometry;
                if (geometry == null)
                {
                    return;
                }
                Color color = materialObject.Material?.Color ?? Color.LightGray;
                var points = new Point3D[geometry.Coords.Count];
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = matrix.Transform(geometry.GetPoint(i));
                }
                for (int i = 0; i + 2 < geometry.Indexes.Count; i += 3)
                {
                    var corners = new PointF[3];
                    double depth = 0;
                    for (int k = 0; k < 3; k++)
                    {
                        Point3D p = points[geometry.Indexes[i + k]];
                        Vector3D d = p - plane.Origin;
                        double u = d * plane.OrtX, v = d * plane.OrtY;
                        corners[k] = new PointF((float)u, (float)v);
                        depth += d * normal;
                        minU = Math.Min(minU, u);
                        maxU = Math.Max(maxU, u);
                        minV = Math.Min(minV, v);
                        maxV = Math.Max(maxV, v);
                    }
                    Vector3D faceNormal = IndexedFaceSet.GetNormal(points[geometry.Indexes[i]], points[geometry.Indexes[i + 1]], points[geometry.Indexes[i + 2]]);
                    double light = 0.35 + 0.65 * Math.Abs(faceNormal * normal);
                    Color shaded = Color.FromArgb(color.A, (int)(color.R * light), (int)(color.G * light), (int)(color.B * light));
                    triangles.Add(Tuple.Create(depth, corners, shaded));
                }
            });
            if (triangles.Count == 0)
            {
                return new Bitmap(1, 1, PixelFormat.Format32bppArgb);
            }
            double extent = Math.Max(maxU - minU, maxV - minV);
            double pixel = extent * Math.Max(scale, 1.0 / 4096);
            if (pixel <= 0)
            {
                pixel = 1;
            }
            int width = Math.Max(1, (int)Math.Ceiling((maxU - minU) / pixel));
            int height = Math.Max(1, (int)Math.Ceiling((maxV - minV) / pixel));
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            triangles.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (Tuple<double, PointF[], Color> triangle in triangles)
                {
                    PointF[] corners = triangle.Item2;
                    for (int k = 0; k < 3; k++)
                    {
                        corners[k] = new PointF((float)((corners[k].X - minU) / pixel), (float)((maxV - corners[k].Y) / pixel));
                    }
                    using (var brush = new SolidBrush(triangle.Item3))
                    {
                        graphics.FillPolygon(brush, corners);
                    }
                }
            }
            return bitmap;
        }
    }
}
