using System;
using Material = global::Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    /// <summary>A material of the library with its preview picture.</summary>
    [Serializable]
    public class MaterialObject : IMaterialLibraryListItem
    {
        public MaterialObject(string name, Material material)
        {
            Name = name;
            Material = material;
        }

        public string Name { get; set; }

        public Material Material { get; set; }

        public string ThumbnailFileName { get; set; }
    }
}
