/*
 * Holds one shared 9-point generic sans-serif font, created once on first use.
 */
using System.Drawing;

namespace DistanceDimensions
{
    public static class DimensionDefaults
    {
        public static Font DefaultFont { get; } = new Font(FontFamily.GenericSansSerif, 9f);
    }
}
