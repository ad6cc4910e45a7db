/*
 * Defines GuiBlendingMode and a GUI primitive that describes a billboard: its position, size,
 * rotation axis, colours, optional background texture, and text with a font. The constructor sets
 * RotationAxis to Z and FontScale to 1; everything else starts at its type default.
 */
using System.Drawing;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Geom3D.Gui
{
    public enum GuiBlendingMode
    {
        Normal,
        NormalStipple
    }

    public class BillboardPrimitive : GuiPrimitive
    {
        public BillboardPrimitive()
        {
            RotationAxis = Vector3D.OrtZ;
            FontScale = 1;
        }

        public Point3D Position { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public Vector3D RotationAxis { get; set; }

        public Color BackgroundColor { get; set; }

        public Color ForegroundColor { get; set; }

        public TextureSource BackgroundTexture { get; set; }

        public string Text { get; set; }

        public Font Font { get; set; }

        public float FontScale { get; set; }

        public GuiBlendingMode BlendingMode { get; set; }
    }
}
