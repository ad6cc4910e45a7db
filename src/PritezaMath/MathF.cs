/*
 * Linear interpolation: an amount of 0 gives from, 1 gives to, and other amounts extrapolate
 * because nothing is clamped.
 */
namespace PritezaMath
{
    public static class MathF
    {
        public static double Lerp(double from, double to, double amount)
        {
            return from + (to - from) * amount;
        }
    }
}
