namespace PritezaMath
{
    public static class MathF
    {
        /// <summary>Linear interpolation: <paramref name="from"/> at 0, <paramref name="to"/> at 1.</summary>
        public static double Lerp(double from, double to, double amount)
        {
            return from + (to - from) * amount;
        }
    }
}
