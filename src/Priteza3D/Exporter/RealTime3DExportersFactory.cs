using Priteza.Framework.Util;

namespace Priteza3D.Exporter
{
    /// <summary>The 3D engines (the values are the user setting RenderingMode that selects them).</summary>
    public enum RealTime3DEngines
    {
        ObiEngine = 0,
        ThreeEngine = 1,
        PhotoTease = 2
    }

    /// <summary>Chooses the 3D engine and makes the scenes (exporters) of the 3D views.</summary>
    public sealed class RealTime3DExportersFactory
    {
        private static readonly RealTime3DExportersFactory instance = new RealTime3DExportersFactory();

        private RealTime3DExportersFactory()
        {
            Capabilities = new RealTime3DExporterCapabilities(HardwareInfo.GetBestVideoController().SupportsDirectX11);
        }

        public static RealTime3DExportersFactory Instance
        {
            get { return instance; }
        }

        /// <summary>The engine the next scenes are made for.</summary>
        public RealTime3DEngines EngineType { get; set; }

        public RealTime3DExporterCapabilities Capabilities { get; private set; }

        /// <summary>A new, empty scene of the chosen engine.</summary>
        public RealTime3DExporter CreateExporter()
        {
            return new RealTime3DExporter();
        }
    }
}
