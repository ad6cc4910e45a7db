using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Framework;

namespace Priteza.Datamodel.Regions
{
    /// <summary>The regions of the current room and the selection among them.</summary>
    public static class RegionRegistry
    {
        /// <summary>Every region on every surface of the current room.</summary>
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

        /// <summary>The regions that share the current region's parent (the current region included).</summary>
        public static List<Region> SiblingRegions()
        {
            Region current = CurrentRegion();
            if (current?.ParentRegion == null)
            {
                return current == null ? new List<Region>() : new List<Region> { current };
            }
            return current.ParentRegion.Regions.ToList();
        }

        /// <summary>Makes <paramref name="region"/> current; with <paramref name="multiselection"/> it joins the selection instead of replacing it.</summary>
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
                region.Selected = !multiselection || !region.Selected;
            }
            room.CurrentRegion = region;
        }
    }
}
