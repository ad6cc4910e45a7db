/*
 * Abstract node of a scene tree that carries a name and a local transform, with material objects
 * as leaves and groups as inner nodes. Every query here runs through VisitMaterialObjects, which
 * walks down the tree combining each node's transform with the outer matrix and calls back once
 * per material object with its combined matrix; geometry lists, bounding boxes and the flat-shaded
 * picture are built that way. CompileTransform goes the other way: it folds transforms into the
 * geometry through TransformGeometry and resets them to identity, and Rotate and Flip feed their
 * matrices into that same hook.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public abstract class Object3D
    {
        /// <summary>
        /// Never null: it starts as the shared identity instance and the setter swaps null for it,
        /// so code can test for IdentityTransform with is.
        /// </summary>
        private ITransform3D m_transform = IdentityTransform.Instance;

        public string Name { get; set; }

        public ITransform3D Transform
        {
            get { return m_transform; }
            set { m_transform = value ?? IdentityTransform.Instance; }
        }

        public abstract Object3D Clone();

        protected ITransform3D CloneTransform()
        {
            // A Matrix4D is cloned so the copy can be changed apart from the original; any other
            // transform, such as the shared identity, is handed back as is.
            return Transform is Matrix4D matrix ? matrix.Clone() : Transform;
        }

        public abstract void VisitMaterialObjects(Matrix4D outer, Action<MaterialObejct3D, Matrix4D> action);

        protected abstract void TransformGeometry(Matrix4D matrix);

        public void ForeachMaterialObject<T>(Action<MaterialObejct3D, T> action, T argument)
        {
            // The matrix each visit receives is dropped; only the material object and the fixed
            // argument reach the action, and the walk starts from a fresh default matrix.
            VisitMaterialObjects(new Matrix4D(), (materialObject, matrix) => action(materialObject, argument));
        }

        public List<Geometry3D> GetGeometries()
        {
            var result = new List<Geometry3D>();
            VisitMaterialObjects(new Matrix4D(), (materialObject, matrix) =>
            {
                // Material objects without geometry are skipped; the list holds the geometries
                // themselves, not copies, in the order the walk meets them.
                if (materialObject.Geometry != null)
                {
                    result.Add(materialObject.Geometry);
                }
            });
            return result;
        }

        public BoundingBox CalculateBoundingBox()
        {
            return CalculateBoundingBox(IdentityTransform.Instance);
        }

        public BoundingBox CalculateBoundingBox(ITransform3D transform)
        {
            var box = new BoundingBox();
            // A null transform counts as none; each geometry adds its box taken under its own
            // combined matrix, and a tree with no geometry returns the box as new BoundingBox()
            // made it.
            VisitMaterialObjects(transform?.BuildMatrix() ?? new Matrix4D(), (materialObject, matrix) =>
            {
                if (materialObject.Geometry != null)
                {
                    box.Add(materialObject.Geometry.GetBoundingBox(matrix));
                }
            });
            return box;
        }

        public void CompileTransform()
        {
            CompileTransform(IdentityTransform.Instance);
        }

        public void CompileTransform(ITransform3D transform)
        {
            // The node's own transform comes before the given one in the product, the same order
            // VisitMaterialObjects combines them in.
            Matrix4D matrix = Transform.BuildMatrix() * (transform?.BuildMatrix() ?? new Matrix4D());
            // Reset before TransformGeometry so the transform is not counted twice; for a group
            // the children then receive this matrix and bake their own transforms under it.
            Transform = IdentityTransform.Instance;
            TransformGeometry(matrix);
        }

        // Turns the geometry by angle radians about axis through its origin.
        public void Rotate(Vector3D axis, double angle)
        {
            // Unlike CompileTransform this leaves Transform as it is; on a group, though, each
            // child still bakes its own transform on the way down.
            TransformGeometry(Matrix4D.BuildRotation(axis, angle));
        }

        public void Flip(Vector3D axis)
        {
            // axis is a copy, so normalizing it leaves the caller's vector alone; a zero axis
            // stays zero and the matrix below becomes the identity.
            axis.Normalize();
            double x = axis.X, y = axis.Y, z = axis.Z;
            // The 3×3 part is I − 2·n·nᵀ, a mirror across the plane through the origin
            // perpendicular to axis; e.g. axis (0,0,1) gives diagonal 1, 1, −1, so z turns into
            // −z.
            TransformGeometry(new Matrix4D(
                1 - 2 * x * x, -2 * x * y, -2 * x * z,
                -2 * x * y, 1 - 2 * y * y, -2 * y * z,
                -2 * x * z, -2 * y * z, 1 - 2 * z * z));
        }

        // A flat-shaded parallel view of the object onto plane, seen from the side its Normal points to; one pixel
        // spans scale times the larger extent of the view.
        public Image BuildPicture(Plane plane, double scale)
        {
            Vector3D normal = plane.Normal;
            normal.Normalize();
            // Each entry is one triangle: its summed depth along the normal, its corners in plane
            // coordinates and its shaded colour; the u/v bounds gather over every corner so the
            // bitmap fits the whole view.
            var triangles = new List<Tuple<double, PointF[], Color>>();
            double minU = double.MaxValue, minV = double.MaxValue, maxU = double.MinValue, maxV = double.MinValue;
            VisitMaterialObjects(new Matrix4D(), (materialObject, matrix) =>
            {
                Geometry3D geometry = materialObject.Geometry;
                if (geometry == null)
                {
                    return;
                }
                // Material?.Color is null only when there is no material, and only then does light
                // grey stand in.
                Color color = materialObject.Material?.Color ?? Color.LightGray;
                var points = new Point3D[geometry.Coords.Count];
                for (int i = 0; i < points.Length; i++)
                {
                    points[i] = matrix.Transform(geometry.GetPoint(i));
                }
                // Indexes is read as consecutive triples; a trailing one or two indices that make
                // no full triangle are left out.
                for (int i = 0; i + 2 < geometry.Indexes.Count; i += 3)
                {
                    var corners = new PointF[3];
                    double depth = 0;
                    for (int k = 0; k < 3; k++)
                    {
                        Point3D p = points[geometry.Indexes[i + k]];
                        Vector3D d = p - plane.Origin;
                        // u and v are dot products with OrtX and OrtY, which equal the plane
                        // coordinates when those axes are unit length and perpendicular.
                        double u = d * plane.OrtX, v = d * plane.OrtY;
                        corners[k] = new PointF((float)u, (float)v);
                        // The sum of the three corner depths is three times the centroid's depth,
                        // which orders the triangles just as the mean would.
                        depth += d * normal;
                        minU = Math.Min(minU, u);
                        maxU = Math.Max(maxU, u);
                        minV = Math.Min(minV, v);
                        maxV = Math.Max(maxV, v);
                    }
                    Vector3D faceNormal = IndexedFaceSet.GetNormal(points[geometry.Indexes[i]], points[geometry.Indexes[i + 1]], points[geometry.Indexes[i + 2]]);
                    // Shading depends on how squarely the face meets the view, not on which side
                    // faces it: e.g. red 200 with |cos| 0.5 gives light 0.675 and red 135; an
                    // edge-on face keeps 35 %.
                    double light = 0.35 + 0.65 * Math.Abs(faceNormal * normal);
                    Color shaded = Color.FromArgb(color.A, (int)(color.R * light), (int)(color.G * light), (int)(color.B * light));
                    triangles.Add(Tuple.Create(depth, corners, shaded));
                }
            });
            // No triangles gives an empty 1×1 image, as a Bitmap needs a positive size.
            if (triangles.Count == 0)
            {
                return new Bitmap(1, 1, PixelFormat.Format32bppArgb);
            }
            double extent = Math.Max(maxU - minU, maxV - minV);
            // One pixel spans extent·scale, with scale raised to at least 1/4096 so the image is
            // at most about 4096 pixels across; e.g. extent 500 and scale 0.01 give 5 units per
            // pixel and a 100-pixel side.
            double pixel = extent * Math.Max(scale, 1.0 / 4096);
            // pixel is zero only when every projected corner falls on one point, making extent
            // zero; 1 then yields a 1×1 image.
            if (pixel <= 0)
            {
                pixel = 1;
            }
            int width = Math.Max(1, (int)Math.Ceiling((maxU - minU) / pixel));
            int height = Math.Max(1, (int)Math.Ceiling((maxV - minV) / pixel));
            var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            // Ascending depth paints the triangles farthest from the viewer first, so nearer ones
            // drawn later cover them.
            triangles.Sort((a, b) => a.Item1.CompareTo(b.Item1));
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                foreach (Tuple<double, PointF[], Color> triangle in triangles)
                {
                    PointF[] corners = triangle.Item2;
                    for (int k = 0; k < 3; k++)
                    {
                        // Shifts to the view's minimum corner and scales to pixels; v is taken
                        // from maxV because image rows grow downward while v grows up. The corner
                        // arrays are rewritten in place, as each is used only here.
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
