/*
 * A surface unrolled along a 2D polyline. Each pair of consecutive outline points becomes a
 * vertical strip, local X is the distance along the polyline, and local Y is the height above
 * BaseHeight. Lookups find the strip covering a local X, build its plane and move it to global
 * space with the construction's matrix. Project does the reverse by keeping the nearest strip
 * point.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class CurvedSurface : Surface
    {
        public CurvedSurface(IList<Point2D> outline, double baseHeight, SurfaceType type) : base(type)
        {
            BaseHeight = baseHeight;
            Parts = new List<CurvedSurfacePart>();
            // n outline points give n−1 parts, and fewer than two points give none.
            for (int i = 0; i + 1 < outline.Count; i++)
            {
                Parts.Add(new CurvedSurfacePart(outline[i], outline[i + 1]));
            }
        }

        public List<CurvedSurfacePart> Parts { get; private set; }

        public double BaseHeight { get; set; }

        public override Point3D TransformTo3D(Point2D point)
        {
            return GetPlaneAt(point).TransformTo3D(point);
        }

        public override Vector3D GetNormalAt(Point2D point)
        {
            return GetPlaneAt(point).Normal;
        }

        public override Plane GetPlaneAt(Point2D point)
        {
            double shiftX = 0;
            for (int i = 0; i < Parts.Count; i++)
            {
                // X values before 0 fall into the first part, and values past the end fall into
                // the last. With parts of 1000 and 500, X=1200 exceeds 1000, so shiftX becomes
                // 1000 and the second part is used.
                if (point.X <= shiftX + Parts[i].RealLength || i == Parts.Count - 1)
                {
                    return ToGlobal(Parts[i].CalculatePlane(this, shiftX));
                }
                shiftX += Parts[i].RealLength;
            }
            // Reached only when there are no parts: a plane along X at BaseHeight.
            return ToGlobal(new Plane(new Point3D(0, 0, BaseHeight), Vector3D.OrtX, Vector3D.OrtZ));
        }

        public override Point2D Project(Point3D point)
        {
            Point2D best = Point2D.NaN;
            double bestDistance = double.MaxValue;
            double shiftX = 0;
            foreach (CurvedSurfacePart part in Parts)
            {
                Plane plane = ToGlobal(part.CalculatePlane(this, shiftX));
                Point2D p = plane.Project(point);
                // Clamping to the part's X span keeps each candidate on its own strip before
                // distances are compared.
                p.X = Math.Max(shiftX, Math.Min(shiftX + part.RealLength, p.X));
                double distance = plane.TransformTo3D(p).DistanceSqr(point);
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = p;
                }
                shiftX += part.RealLength;
            }
            return best;
        }

        private Plane ToGlobal(Plane plane)
        {
            if (Construction != null)
            {
                plane.Transform(Construction.GlobalMatrix);
            }
            return plane;
        }
    }
}
