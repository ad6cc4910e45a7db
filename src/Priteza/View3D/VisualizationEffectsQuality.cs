namespace Priteza.View3D
{
    /// <summary>The quality of the rendering effects of a saved picture (the user setting ImageQuality 0..3).</summary>
    public enum VisualizationEffectsQuality
    {
        Low,
        Medium,
        High,
        VeryHigh
    }
}
