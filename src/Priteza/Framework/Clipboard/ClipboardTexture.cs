/*
 * Serializable clipboard payload that pairs a region material with its UV transform.
 */
using System;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D.Shapes;

namespace Priteza.Framework.Clipboard
{
    [Serializable]
    public class ClipboardTexture
    {
        public ClipboardTexture(RegionMaterial regionMaterial, AffineTransform uvTransform)
        {
            RegionMaterial = regionMaterial;
            // A null transform is replaced by a new AffineTransform, so UVTransform is never null.
            UVTransform = uvTransform ?? new AffineTransform();
        }

        public RegionMaterial RegionMaterial { get; private set; }

        public AffineTransform UVTransform { get; private set; }
    }
}
