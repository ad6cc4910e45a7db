/*
 * An immutable record of whether DirectX 11 is available, fixed when the object is constructed.
 */
namespace Priteza3D.Exporter
{
    public class RealTime3DExporterCapabilities
    {
        public RealTime3DExporterCapabilities(bool isDirectX11Available)
        {
            IsDirectX11Available = isDirectX11Available;
        }

        public bool IsDirectX11Available { get; private set; }
    }
}
