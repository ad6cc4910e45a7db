/*
 * Static helpers over the room from Get.CurRoom: flattening the region trees of all its surfaces,
 * finding the current region and its siblings, and selecting a region. With no room open they
 * return an empty list or null, or do nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Framework;

namespace Priteza.Datamodel.Regions
{
    public static class RegionRegistry
    {
        public static List<Region> GetAllRegions()
        {
            Room room = Get.CurRoom;
            List<Region> result = new List<Region>();
            if (room != null)
            {
                foreach (Surface surface in room.AllSurfaces)
                {
                    result.AddRange(surface.MainRegion.RegionsInHiererhy);
                }
            }
            return result;
        }

        public static Region CurrentRegion()
        {
            return Get.CurRoom?.CurrentRegion;
        }

        public static List<Region> SiblingRegions()
        {
            Region current = CurrentRegion();
            if (current?.ParentRegion == null)
            {
                // No current region gives an empty list; a root region counts as its own only
                // sibling.
                return current == null ? new List<Region>() : new List<Region> { current };
            }
            return current.ParentRegion.Regions.ToList();
        }

        public static void SelectRegion(Region region, bool multiselection)
        {
            Room room = Get.CurRoom;
            if (room == null)
            {
                return;
            }
            if (!multiselection)
            {
                foreach (Region r in GetAllRegions())
                {
                    r.Selected = false;
                }
            }
            if (region != null)
            {
                // Single selection clears every region and then sets this one true; multiselection
                // toggles it, so an already selected region becomes unselected.
                region.Selected = !multiselection || !region.Selected;
            }
            room.CurrentRegion = region;
        }
    }
}
