using System.Collections.Generic;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Common;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Framework.Util
{
    /// <summary>
    /// Small helpers: the material parts of a 3D object, and the single selection (one element, or one
    /// subgroup, picked on its own inside a group).
    /// </summary>
    public static class Util
    {
        /// <summary>The element picked on its own inside its group, or null when whole groups are selected.</summary>
        public static AbstractChild SingleSelectedElement { get; set; }

        /// <summary>Every material part of the object, its subgroups included.</summary>
        public static IEnumerable<MaterialObejct3D> GetMaterialObjects(Object3D obj)
        {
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
            return element != null && ReferenceEquals(element, SingleSelectedElement);
        }

        public static bool TryGetSingleSelectionSubgroup(out GroupObject group)
        {
            group = SingleSelectedElement as GroupObject;
            return group != null;
        }
    }
}
