/*
 * A Material subclass that can be built as a copy of another material through Assign.
 */
using System;

namespace Priteza.Datamodel.Materials
{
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
