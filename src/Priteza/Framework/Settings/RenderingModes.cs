namespace Priteza.Framework.Settings
{
    /// <summary>Values of <see cref="UserSettings.RenderingMode"/> (an int, as the callers compare it).</summary>
    public static class RenderingModes
    {
        public const int RealTime = 0;
        public const int Advanced = 1;
        public const int PhotoAndVector = 2;
    }
}
