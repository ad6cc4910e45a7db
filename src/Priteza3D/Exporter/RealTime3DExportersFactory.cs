/*
 * Provides one shared factory for real-time exporters. Building the static instance queries the
 * best video controller once to record DirectX 11 support. CreateExporter returns a new exporter
 * on each call.
 */
using Priteza.Framework.Util;

namespace Priteza3D.Exporter
{
    public enum RealTime3DEngines
    {
        ObiEngine = 0,
        ThreeEngine = 1,
        PhotoTease = 2
    }

    public sealed class RealTime3DExportersFactory
    {
        private static readonly RealTime3DExportersFactory instance = new RealTime3DExportersFactory();

        private RealTime3DExportersFactory()
        {
            // This runs during static initialization, so an exception from the hardware query
            // surfaces as a type initialization failure on first use of the class.
            Capabilities = new RealTime3DExporterCapabilities(HardwareInfo.GetBestVideoController().SupportsDirectX11);
        }

        public static RealTime3DExportersFactory Instance
        {
            get { return instance; }
        }

        public RealTime3DEngines EngineType { get; set; }

        public RealTime3DExporterCapabilities Capabilities { get; private set; }

        public RealTime3DExporter CreateExporter()
        {
            return new RealTime3DExporter();
        }
    }
}
