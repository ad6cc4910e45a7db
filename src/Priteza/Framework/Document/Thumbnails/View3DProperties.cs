/*
 * Bundles 3D view rendering options such as effects, shadows, reflection and clipping. Copy gives
 * an independent snapshot that callers can change without touching the source.
 */
namespace Priteza.Framework.Document.Thumbnails
{
    public class View3DProperties
    {
        public View3DProperties(bool enabledVisualizationEffects, bool enabledShadows, bool enabledReflection, int shadowDensity, bool enabledRenderingStyle)
        {
            EnabledVisualizationEffects = enabledVisualizationEffects;
            EnabledShadows = enabledShadows;
            EnabledReflection = enabledReflection;
            ShadowDensity = shadowDensity;
            EnabledRenderingStyle = enabledRenderingStyle;
        }

        public bool EnabledVisualizationEffects { get; set; }

        public bool EnabledShadows { get; set; }

        public bool EnabledReflection { get; set; }

        public int ShadowDensity { get; set; }

        public bool EnabledRenderingStyle { get; set; }

        /// <summary>
        /// These two are not constructor parameters: new instances start with automatic clipping on
        /// and the distance NaN until it is set.
        /// </summary>
        public bool AutoClippingDistance { get; set; } = true;

        public double ClippingDistance { get; set; } = double.NaN;

        public View3DProperties Copy()
        {
            // A shallow copy is enough because every property is a bool, int or double.
            return (View3DProperties)MemberwiseClone();
        }
    }
}
