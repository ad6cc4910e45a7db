using System.Collections;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Geom3D;

namespace Priteza.Wrapper3D
{
    /// <summary>
    /// Keeps an accepter (the 3D scene of a view) in step with the data model: hands it a level, re-hands what
    /// changed, and moves the groups of movable parts.
    /// </summary>
    public class DataModelWrapper : LevelWrapper
    {
        public DataModelWrapper(AbstractWrapperObjectAccepter acceptor)
        {
            Acceptor = acceptor;
        }

        public void TransformObjectGroupByKey(AbstractChild key, ITransform3D transform)
        {
            Acceptor.TransformObjectGroupByKey(key, transform);
        }

        /// <summary>
        /// Re-hands what <paramref name="changed"/> (an object or a collection of them) touches: for a region or face
        /// its construction, for a floor, ceiling, mural or room object without movable parts the element itself;
        /// anything else (walls and apertures change the rooms around them, lights, removed elements, the level, the
        /// document) makes it hand over the whole current level once.
        /// </summary>
        public void UpdateObject(object changed)
        {
            List<AbstractChild> keys = new List<AbstractChild>();
            List<AbstractChild> levelItems = Level == Get.CurLevel ? Level?.GetAllItemsInTree() : null;
            foreach (object item in changed as ICollection ?? new[] { changed })
            {
                bool surfaceChange = item is Region || item is ConstructionFace;
                AbstractChild key = (item as Region)?.Surface?.Construction ?? (item as ConstructionFace)?.Construction ?? item as AbstractChild;
                bool single = surfaceChange && key is Construction || key is RoomFloor || key is RoomCeil || key is Mural
                    || key is RoomObject roomObject && roomObject.TransformableParts.Count == 0;
                if (!single || !Acceptor.Contains(key) || levelItems == null || !levelItems.Contains(key))
                {
                    ProcessLevel(Get.CurLevel);
                    return;
                }
                keys.Add(key);
            }
            foreach (AbstractChild key in keys)
            {
                ProcessElement(key);
            }
        }
    }
}
