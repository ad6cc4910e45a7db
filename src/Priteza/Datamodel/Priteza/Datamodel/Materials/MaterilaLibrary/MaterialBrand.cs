using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Priteza.Datamodel.Materials.MaterilaLibrary
{
    /// <summary>A folder of the material library that groups the materials of one brand.</summary>
    [Serializable]
    public class MaterialBrand : IMaterialLibraryListItem
    {
        public MaterialBrand(string name)
        {
            Name = name;
            Items = new List<IMaterialLibraryListItem>();
        }

        public string Name { get; set; }

        public List<IMaterialLibraryListItem> Items { get; private set; }
    }
}
