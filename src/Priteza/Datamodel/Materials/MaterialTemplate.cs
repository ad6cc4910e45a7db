using System;

namespace Priteza.Datamodel.Materials
{
    /// <summary>A named set of material settings a material can be started from.</summary>
    [Serializable]
    public class MaterialTemplate
    {
        public MaterialTemplate(string name, Material material)
        {
            Name = name;
            Material = material;
        }

        public string Name { get; set; }

        public Material Material { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
