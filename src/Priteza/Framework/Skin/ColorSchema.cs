/*
 * Application-wide colour palette held in mutable static properties, plus a fixed colour per
 * technical region type and a conversion from GDI+ colours to frozen WPF brushes. Opaque colours
 * use alpha 255, and their semitransparent twins keep the same RGB with a lower alpha, so changing
 * one of a pair leaves the other as it was. Because the properties are static and settable, a
 * change is seen by every later reader, but brushes already made by ToBrush keep the old colour.
 */
using System.Drawing;
using Priteza.Datamodel.Regions;

namespace Priteza.Framework.Skin
{
    public static class ColorSchema
    {
        /// <summary>
        /// The three-argument FromArgb sets alpha to 255, so this colour is fully opaque.
        /// </summary>
        public static Color ActiveControlColor { get; set; } = Color.FromArgb(255, 140, 0);

        public static Color ObjectIn3DColor { get; set; } = Color.FromArgb(255, 0, 150, 255);
        /// <summary>
        /// Alpha 70 of 255 is about 27% opacity; the other alpha-70 colours match it.
        /// </summary>
        public static Color ObjectIn3DSemitransparentColor { get; set; } = Color.FromArgb(70, 0, 150, 255);
        public static Color GroupIn3DColor { get; set; } = Color.FromArgb(255, 0, 190, 90);
        public static Color GroupIn3DSemitransparentColor { get; set; } = Color.FromArgb(70, 0, 190, 90);
        public static Color TransformObjectIn3DColor { get; set; } = Color.FromArgb(255, 255, 140, 0);
        public static Color TransformObjectIn3DSemitransparentColor { get; set; } = Color.FromArgb(70, 255, 140, 0);
        public static Color PlaceObjectIn3DColor { get; set; } = Color.FromArgb(255, 40, 200, 40);
        public static Color PlaceObjectIn3DSemitransparentColor { get; set; } = Color.FromArgb(70, 40, 200, 40);
        public static Color SelectedObjectColor { get; set; } = Color.FromArgb(255, 0, 150, 255);
        public static Color SelectedGroupColor { get; set; } = Color.FromArgb(255, 0, 190, 90);

        public static Color RegionIn3DColor { get; set; } = Color.FromArgb(255, 255, 200, 0);
        /// <summary>
        /// Alpha 110 of 255 is about 43% opacity.
        /// </summary>
        public static Color RegionIn3DSemitransparentColor2 { get; set; } = Color.FromArgb(110, 255, 200, 0);
        public static Color TiledRegionStartingPointBorderIn3DColor { get; set; } = Color.FromArgb(255, 220, 0, 0);

        public static Color TileCutPartLargeFillIn3DColor { get; set; } = Color.FromArgb(70, 0, 200, 0);
        public static Color TileCutPartLargeBorderIn3DColor { get; set; } = Color.FromArgb(255, 0, 160, 0);
        /// <summary>
        /// The semitransparent border variants use alpha 90, about 35% opacity.
        /// </summary>
        public static Color TileCutPartLargeBorderIn3DSemitransparentColor { get; set; } = Color.FromArgb(90, 0, 160, 0);
        public static Color TileCutPartMediumFillIn3DColor { get; set; } = Color.FromArgb(70, 255, 210, 0);
        public static Color TileCutPartMediumBorderIn3DColor { get; set; } = Color.FromArgb(255, 220, 170, 0);
        public static Color TileCutPartMediumBorderIn3DSemitransparentColor { get; set; } = Color.FromArgb(90, 220, 170, 0);
        public static Color TileCutPartSmallFillIn3DColor { get; set; } = Color.FromArgb(70, 255, 40, 0);
        public static Color TileCutPartSmallBorderIn3DColor { get; set; } = Color.FromArgb(255, 220, 30, 0);
        public static Color TileCutPartSmallBorderIn3DSemitransparentColor { get; set; } = Color.FromArgb(90, 220, 30, 0);

        public static Color SnappingColor { get; set; } = Color.FromArgb(255, 255, 0, 255);
        public static Color TileToSaniSnapColor { get; set; } = Color.FromArgb(255, 0, 200, 200);

        /// <summary>
        /// Only plumbing and electrical have their own colours; every other region type gets gray.
        /// </summary>
        public static Color GetTechnicalRegionColor(TechnicalRegionTypes type)
        {
            switch (type)
            {
                case TechnicalRegionTypes.Plumbing:
                    return Color.FromArgb(255, 30, 110, 255);
                case TechnicalRegionTypes.Electrical:
                    return Color.FromArgb(255, 255, 190, 0);
                default:
                    return Color.Gray;
            }
        }

        /// <summary>
        /// Builds a new WPF brush with the same ARGB on each call. Freeze makes the brush
        /// immutable, so it can be shared across threads, and later ColorSchema changes do not
        /// reach it.
        /// </summary>
        public static System.Windows.Media.Brush ToBrush(Color color)
        {
            var brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B));
            brush.Freeze();
            return brush;
        }
    }
}
