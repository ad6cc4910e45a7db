using System;

namespace Priteza.Datamodel.Materials
{
    /// <summary>The material laid on a region of a surface (paint, plaster, a texture).</summary>
    [Serializable]
    public class RegionMaterial : Material
    {
        public RegionMaterial()
        {
        }

        public RegionMaterial(Material material)
        {
            Assign(material);
        }
    }
}
