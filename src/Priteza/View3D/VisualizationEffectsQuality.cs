/*
 * Four quality levels, Low to VeryHigh, with the values 0 to 3.
 */
namespace Priteza.View3D
{
    public enum VisualizationEffectsQuality
    {
        Low,
        Medium,
        High,
        VeryHigh
    }
}
