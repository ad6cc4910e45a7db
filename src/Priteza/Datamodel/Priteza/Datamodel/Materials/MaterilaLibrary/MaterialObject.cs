using System;
using Material = global::Priteza.Datamodel.Materials.Material;

namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    [Serializable]
    public class MaterialObject : IMaterialLibraryListItem
    {
        public string Name { get; set; }

        public Material Material { get; set; }

        public string ThumbnailFileName { get; set; }
    }
}
