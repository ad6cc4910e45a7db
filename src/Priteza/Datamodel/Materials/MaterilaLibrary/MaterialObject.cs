/*
 * A material library entry: a name, its Material and a thumbnail file name.
 */
using System;

namespace Priteza.Datamodel.Materials.MaterilaLibrary
{
    [Serializable]
    public class MaterialObject : IMaterialLibraryListItem
    {
        public string Name { get; set; }

        public Material Material { get; set; }

        public string ThumbnailFileName { get; set; }
    }
}
