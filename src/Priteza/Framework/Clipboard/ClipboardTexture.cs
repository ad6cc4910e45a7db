using System;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Clipboard
{
    /// <summary>The material of a region copied onto the clipboard, with how its texture lay on the region.</summary>
    [Serializable]
    public class ClipboardTexture
    {
        public ClipboardTexture(RegionMaterial regionMaterial, AffineTransform uvTransform)
        {
            RegionMaterial = regionMaterial;
            UVTransform = uvTransform ?? new AffineTransform();
        }

        public RegionMaterial RegionMaterial { get; private set; }

        public AffineTransform UVTransform { get; private set; }
    }
}
