/*
 * Plane given by an origin and two in-plane axes, with a unit normal rebuilt from their cross
 * product whenever the axes change; points map between plane coordinates and space through
 * TransformTo3D and Project.
 */
using System;
using Priteza.Geom2D;

namespace Priteza.Geom3D
{
    [Serializable]
    public class Plane
    {
        public Plane(Point3D origin, Vector3D ortX, Vector3D ortY) : this(origin, ortX, ortY, false)
        {
        }

        public Plane(Point3D origin, Vector3D ortX, Vector3D ortY, bool normalize)
        {
            Origin = origin;
            OrtX = ortX;
            OrtY = ortY;
            // Normalizing makes OrtX unit and OrtY a unit vector perpendicular to it; otherwise
            // the axes keep their lengths and angle.
            if (normalize)
            {
                Normalize();
            }
            else
            {
                UpdateNormal();
            }
        }

        public Point3D Origin { get; private set; }

        public Vector3D OrtX { get; private set; }

        public Vector3D OrtY { get; private set; }

        public Vector3D Normal { get; private set; }

        public static double DotPoint(Plane plane, Point3D point)
        {
            // Signed distance from the plane, positive on the side the normal points to.
            return plane.Normal * (point - plane.Origin);
        }

        public void Shift(double distance)
        {
            Origin += Normal * distance;
        }

        public void Transform(Matrix4D matrix)
        {
            Origin = matrix.Transform(Origin);
            OrtX = matrix.Transform(OrtX);
            OrtY = matrix.Transform(OrtY);
            // The axes are transformed but not re-normalized, so a scaling matrix changes the
            // plane-coordinate units.
            UpdateNormal();
        }

        public Point3D TransformTo3D(Point2D point)
        {
            return Origin + OrtX * point.X + OrtY * point.Y;
        }

        public Point2D Project(Point3D point)
        {
            Vector3D v = point - Origin;
            double xx = OrtX * OrtX, xy = OrtX * OrtY, yy = OrtY * OrtY, det = xx * yy - xy * xy;
            double px = OrtX * v, py = OrtY * v;
            // Solves with the axes' Gram matrix, so it inverts TransformTo3D even for skewed or
            // non-unit axes and drops any offset along the normal; e.g. OrtX (2,0,0), OrtY
            // (0,1,0), offset (4,3,5) gives (2,3).
            return new Point2D((px * yy - py * xy) / det, (py * xx - px * xy) / det);
        }

        public Plane Clone()
        {
            // Origin and axes are structs, so the member copy is independent.
            return (Plane)MemberwiseClone();
        }

        private void Normalize()
        {
            Vector3D x = OrtX;
            x.Normalize();
            Vector3D y = OrtY - x * (x * OrtY);
            y.Normalize();
            OrtX = x;
            OrtY = y;
            UpdateNormal();
        }

        private void UpdateNormal()
        {
            Vector3D normal = OrtX.VectorProduct(OrtY);
            normal.Normalize();
            Normal = normal;
        }
    }
}
