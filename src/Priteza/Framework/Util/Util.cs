/*
 * Keeps the single selected element in a shared static slot and offers checks against it. It also
 * walks an object tree to gather its material objects.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Common;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Util
{
    public static class Util
    {
        public static AbstractChild SingleSelectedElement { get; set; }

        public static IEnumerable<MaterialObejct3D> GetMaterialObjects(Object3D obj)
        {
            // A material object yields just itself, and its contents are not searched. A group is
            // walked depth-first in child order. Anything else, including null, yields nothing.
            MaterialObejct3D material = obj as MaterialObejct3D;
            if (material != null)
            {
                yield return material;
                yield break;
            }
            Object3DGroup group = obj as Object3DGroup;
            if (group == null)
                yield break;
            foreach (Object3D child in group.Children)
            {
                foreach (MaterialObejct3D item in GetMaterialObjects(child))
                    yield return item;
            }
        }

        public static bool IsRoomElementSingleSelection(AbstractChild element)
        {
            // Matches by reference only, so null never counts as selected.
            return element != null && ReferenceEquals(element, SingleSelectedElement);
        }

        public static bool TryGetSingleSelectionSubgroup(out GroupObject group)
        {
            group = SingleSelectedElement as GroupObject;
            return group != null;
        }
    }
}
