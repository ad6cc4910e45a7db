/*
 * Integer rendering mode ids for the int UserSettings.RenderingMode, whose default 0 is RealTime.
 */
namespace Priteza.Framework.Settings
{
    public static class RenderingModes
    {
        public const int RealTime = 0;
        public const int PhotoAndVector = 2;
    }
}
