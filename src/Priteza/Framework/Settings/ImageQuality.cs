/*
 * Soft-shadow quality levels numbered 1 to 3; UserSettings keeps them as an int.
 */
namespace Priteza.Framework.Settings
{
    public enum ImageQuality
    {
        GoodSoftShadows = 1,
        BestSoftShadows = 2,
        UltraSoftShadows = 3
    }
}
