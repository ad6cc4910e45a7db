// Stands in for the hardware and driver queries (WMI's Win32_VideoController and the NVIDIA driver check):
// the program runs on the GDI+ stand-in of the 3D engine, so it reports one plain adapter of that renderer.

namespace Priteza.Framework.Util
{
    public static class HardwareInfo
    {
        private static readonly VideoControllerInfo softwareAdapter = new VideoControllerInfo("GDI+ software renderer", 0, "1.0", false);

        public static VideoControllerInfo GetBestVideoController()
        {
            return softwareAdapter;
        }

        public static bool IsNVIDIA_Driver_Outdated()
        {
            return false;
        }
    }
}
