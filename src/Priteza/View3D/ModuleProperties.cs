using System.Drawing;

namespace Priteza.View3D
{
    // The 3D view module's settings: the picture watermark (file, corner, offsets in pixels, transparency in percent,
    // scale).
    public class ModuleProperties
    {
        public static ModuleProperties Instance { get; } = new ModuleProperties();

        public bool AddWatermark { get; set; }

        public string WatermarkFilename { get; set; }

        public ContentAlignment WatermarkPosition { get; set; } = ContentAlignment.BottomRight;

        public int WatermarkOffsetX { get; set; } = 20;

        public int WatermarkOffsetY { get; set; } = 20;

        public int WatermarkTransparency { get; set; } = 30;

        public float WatermarkScale { get; set; } = 0.2f;
    }
}
