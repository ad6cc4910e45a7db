/*
 * A serializable description of a sanitary object type, holding name, subcategory, mounting kind
 * and default mounting height. All four are set by the constructor and remain writable afterwards.
 * ToString returns the name, so string formatting shows it, and a null name gives empty text.
 */
using System;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    [Serializable]
    public class SanitaryObjectType
    {
        public SanitaryObjectType(string name, SanitarySubCategoryTypes subCategory, MountingTypes mountingType, double defaultMountingHeight)
        {
            Name = name;
            SubCategory = subCategory;
            MountingType = mountingType;
            DefaultMountingHeight = defaultMountingHeight;
        }

        public string Name { get; set; }

        public SanitarySubCategoryTypes SubCategory { get; set; }

        public MountingTypes MountingType { get; set; }

        public double DefaultMountingHeight { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
