/*
 * Chooses between reprocessing single elements and the whole current level after model objects
 * change. UpdateObject maps each item to an AbstractChild key. Only if every key is a listed kind,
 * already held by the acceptor and in the current level's tree does it call ProcessElement per
 * key; otherwise it calls ProcessLevel once and returns.
 */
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

        public void UpdateObject(object changed)
        {
            List<AbstractChild> keys = new List<AbstractChild>();
            // levelItems is null unless this wrapper's Level is the current level, which sends any
            // change to ProcessLevel; a null argument does the same.
            List<AbstractChild> levelItems = Level == Get.CurLevel ? Level?.GetAllItemsInTree() : null;
            foreach (object item in changed as ICollection ?? new[] { changed })
            {
                bool surfaceChange = item is Region || item is ConstructionFace;
                AbstractChild key = (item as Region)?.Surface?.Construction ?? (item as ConstructionFace)?.Construction ?? item as AbstractChild;
                // A Construction counts only when reached through a Region or ConstructionFace,
                // and a RoomObject only with no transformable parts.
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
