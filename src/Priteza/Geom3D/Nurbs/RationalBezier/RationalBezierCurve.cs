using System;
using CameraAnimations;

namespace Priteza.Geom3D.Nurbs.RationalBezier
{
    /// <summary>A rational Bézier curve: control points with weights.</summary>
    public class RationalBezierCurve
    {
        public RationalBezierCurve(Point3D[] controlPoints, double[] weights)
        {
            if (controlPoints == null || weights == null || controlPoints.Length == 0 || controlPoints.Length != weights.Length)
                throw new ArgumentException("One weight for each control point is needed.");
            ControlPoints = controlPoints;
            Weights = weights;
        }

        public Point3D[] ControlPoints { get; private set; }

        public double[] Weights { get; private set; }

        /// <summary>The point of the curve at <paramref name="t"/> (0..1).</summary>
        public Point3D Evaluate(double t)
        {
            int n = ControlPoints.Length - 1;
            double x = 0, y = 0, z = 0, w = 0;
            for (int i = 0; i <= n; i++)
            {
                double b = Interpolation.BinomialTerm(n, i, t) * Weights[i];
                x += b * ControlPoints[i].X;
                y += b * ControlPoints[i].Y;
                z += b * ControlPoints[i].Z;
                w += b;
            }
            return new Point3D(x / w, y / w, z / w);
        }
    }
}
