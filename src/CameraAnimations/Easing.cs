/*
 * Maps animation progress, normally 0 to 1, to an eased value through fixed curves. The cubic,
 * sine and quad forms give 0 at 0 and 1 at 1, and Linear returns its input unchanged.
 */
using System;

namespace CameraAnimations
{
    public static class Easing
    {
        public static double EaseOutCubic(double t)
        {
            return 1 - Math.Pow(1 - t, 3);
        }
        public static double EaseInCubic(double x)
        {
            return x * x * x;
        }

        public static double EaseOutSine(double x)
        {
            return Math.Sin(x * Math.PI / 2);
        }

        public static double EaseInOutCubic(double x)
        {
            return x < 0.5 ?  4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2;
        }

        public static double EaseInOutQuad(double x)
        {
            return x < 0.5 ? 2 * x * x : 1 - Math.Pow(-2 * x + 2, 2) / 2;
        }

        public static double EaseInOutBack(double x)
        {
            // Unlike the others, this curve leaves the 0 to 1 range: at x = 0.25 it gives about
            // -0.0997.
            return x < 0.5 ? Math.Pow(2 * x, 2) * ((2.5949095 + 1) * x * 2 - 2.5949095) / 2 : (Math.Pow(2 * x - 2, 2) * ((2.5949095 + 1) * (x * 2 - 2) + 2.5949095) + 2) / 2;
        }

        public static double Linear(double x)
        {
            return x;
        }
    }
}
