/*
 * Scales pixel sizes by the screen DPI relative to 96, which is worked out once and then cached.
 */
using System;
using System.Drawing;

namespace Priteza.Framework.Coding
{
    public static class DpiCompensateHelper
    {
        private static float s_scale;

        public static float Scale
        {
            get
            {
                // Zero means not yet computed; a failure or a non-positive result falls back to 1.
                if (s_scale <= 0)
                {
                    try
                    {
                        using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                            s_scale = g.DpiX / 96f;
                    }
                    catch (Exception)
                    {
                        s_scale = 1f;
                    }
                    if (s_scale <= 0)
                        s_scale = 1f;
                }
                return s_scale;
            }
        }

        public static Size CompensateDpi(Size size)
        {
            // At 144 DPI Scale is 1.5, so 100 by 21 becomes 150 by 32, because 31.5 rounds to
            // even.
            return new Size((int)Math.Round(size.Width * Scale), (int)Math.Round(size.Height * Scale));
        }
    }
}
