namespace Priteza.Framework.Document.Thumbnails
{
    /// <summary>The 3D view settings a picture is rendered with.</summary>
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

        /// <summary>True: the clipping distance follows the room (ceiling height); false: <see cref="ClippingDistance"/>.</summary>
        public bool AutoClippingDistance { get; set; } = true;

        /// <summary>NaN until set.</summary>
        public double ClippingDistance { get; set; } = double.NaN;

        public View3DProperties Copy()
        {
            return (View3DProperties)MemberwiseClone();
        }
    }
}
