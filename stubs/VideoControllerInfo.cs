// Stands in for the hardware and driver queries: the description of one video adapter (see HardwareInfo).

namespace Priteza.Framework.Util
{
    // A video adapter: its name, memory (MB, 0 when unknown), driver version and DirectX 11 support.
    public class VideoControllerInfo
    {
        public VideoControllerInfo(string name, long ram, string driver, bool supportsDirectX11)
        {
            Name = name;
            Ram = ram;
            Driver = driver;
            SupportsDirectX11 = supportsDirectX11;
        }

        public string Name { get; private set; }

        public long Ram { get; private set; }

        public string Driver { get; private set; }

        public bool SupportsDirectX11 { get; private set; }

        public override string ToString()
        {
            return Name + " (" + Driver + ")";
        }
    }
}
