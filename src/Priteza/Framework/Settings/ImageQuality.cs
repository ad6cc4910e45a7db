namespace Priteza.Framework.Settings
{
    /// <summary>Picture quality levels stored as 0..3 in <see cref="UserSettings.ImageQuality"/>.</summary>
    public enum ImageQuality
    {
        HardShadows = 0,
        GoodSoftShadows = 1,
        BestSoftShadows = 2,
        UltraSoftShadows = 3
    }
}
