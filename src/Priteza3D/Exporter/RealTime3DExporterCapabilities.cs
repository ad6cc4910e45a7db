namespace Priteza3D.Exporter
{
    /// <summary>What the 3D engine can do on this machine.</summary>
    public class RealTime3DExporterCapabilities
    {
        public RealTime3DExporterCapabilities(bool isDirectX11Available)
        {
            IsDirectX11Available = isDirectX11Available;
        }

        public bool IsDirectX11Available { get; private set; }
    }
}
