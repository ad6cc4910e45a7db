/*
 * Interpolates scalar values in three ways: clamped linear blending, Hermite segments with
 * Catmull-Rom tangents, and Bernstein-weighted Bezier sums. SampleSpline and CatmullRom spread one
 * global t from 0 to 1 over the whole array, so with n+1 values each segment spans 1/n of t.
 */
using System;
using Priteza.Geom3D;
using static System.Math;

namespace CameraAnimations
{
    /// <summary>
    /// Interpolation helper functions for camera paths
    /// </summary>
    public static class Interpolation
    {
        public static double Lerp(double p0, double p1, double t)
        {
            // Clamping turns any t outside 0 to 1 into an endpoint, which SampleSpline relies on
            // for out-of-range t.
            t = Max(0, Min(1, t));
            return p0 + (p1 - p0) * t;
        }

        public static double Hermite(double p0, double p1, double p2, double p3, double t)
        {
            // Each tangent is half the span between the neighbours, so the curve gives p1 at t = 0
            // and p2 at t = 1.
            double m0 = (p2 - p0) * 0.5;
            double m1 = (p3 - p1) * 0.5;
            double t2 = t * t;
            double t3 = t * t2;

            return (2 * p1 - 2 * p2 + m0 + m1) * t3 + (-3 * p1 + 3 * p2 - 2 * m0 - m1) * t2 + m0 * t + p1;
        }

        public static double SampleSpline(double[] p, double t)
        {
            var intPointCountNormalized = p.Length - 1;
            var valueIntegerToPoint = intPointCountNormalized * t;
            var pointBottomAsInt = (int)Floor(valueIntegerToPoint);
            if (t < 0) return Lerp(p[0], p[1], valueIntegerToPoint);
            if (t > 1) return Lerp(p[intPointCountNormalized], p[intPointCountNormalized - 1], intPointCountNormalized - valueIntegerToPoint);
            // Example with three values and t = 0.75: position 1.5 blends p[1] and p[2] halfway.
            // At t = 1 the upper index is held at the last value, so the result is exactly p[2].
            return Lerp(p[pointBottomAsInt], p[pointBottomAsInt + 1 > intPointCountNormalized ? intPointCountNormalized : pointBottomAsInt + 1], valueIntegerToPoint - pointBottomAsInt);
        }

        public static double EvaluateBezier(double[] values, double t)
        {
            double retVal = 0;

            var max = values.Length - 1;
            for (int i = 0; i <= max; i++)
            {
                retVal += BinomialTerm(max, i, t) * values[i];
            }
            return retVal;
        }

        public static double BinomialTerm(int n, int i, double x)
        {
            double value = 1;
            for (int j = 1; j <= i; j++)
            {
                // Builds the binomial coefficient as a running product; for n = 3 and i = 2 it is
                // 3/1 * 2/2 = 3.
                value *= (n - j + 1) / (double)j;
            }
            return value * Pow(x, i) * Pow(1 - x, n - i);
        }

        public static double CatmullRom(double[] p, double t)
        {
            var max = p.Length - 1;
            if (max == 0) return p[0];
            var point = max * t;
            var pointBottomAsInt = (int)Floor(point);
            // Equal first and last values are treated as a closed loop. Indices wrap modulo max,
            // and a t below 0 or above 1 is shifted by one period, so with max 4, t = -0.25 lands
            // where t = 0.75 does.
            if (p[0] == p[max])
            {
                if (t < 0) pointBottomAsInt = (int)Floor(point = max * (1 + t));
                if (t > 1) pointBottomAsInt = (int)Floor(point = max * (t - 1));
                return Hermite(p[(pointBottomAsInt - 1 + max) % max], p[pointBottomAsInt], p[(pointBottomAsInt + 1) % max], p[(pointBottomAsInt + 2) % max], point - pointBottomAsInt);
            }
            if (t < 0) return p[0] - (Hermite(p[0], p[0], p[1], p[1], -point) - p[0]);
            if (t > 1) return p[max] - (Hermite(p[max], p[max], p[max - 1], p[max - 1], point - max) - p[max]);
            return Hermite(p[pointBottomAsInt != 0 ? pointBottomAsInt - 1 : 0], p[pointBottomAsInt], p[max < pointBottomAsInt + 1 ? max : pointBottomAsInt + 1], p[max < pointBottomAsInt + 2 ? max : pointBottomAsInt + 2], point - pointBottomAsInt);
        }
    }
}
