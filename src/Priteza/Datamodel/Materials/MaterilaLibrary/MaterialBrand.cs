/*
 * A material library list entry that carries nothing but a name.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Materials.MaterilaLibrary
{
    [Serializable]
    public class MaterialBrand : IMaterialLibraryListItem
    {
        public string Name { get; set; }
    }
}
