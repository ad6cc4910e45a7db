/*
 * Pairs a material with the object it belongs to and with whether it applies to all items or only
 * to selected ones. All three properties stay settable after construction.
 */
using Priteza.Datamodel.Materials;

namespace Priteza.Framework.Materials.Selection
{
    public class MaterialSelection
    {
        public MaterialSelection(object associatedObject, Material material, MaterialSelectionType selectionType)
        {
            AssociatedObject = associatedObject;
            Material = material;
            SelectionType = selectionType;
        }

        public object AssociatedObject { get; set; }

        public Material Material { get; set; }

        public MaterialSelectionType SelectionType { get; set; }
    }
}
