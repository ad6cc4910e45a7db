/*
 * Converts a region in place into a technical region of the given type. The new region copies the
 * area, fill flag and material, takes over the inner regions, and takes the old region's index in
 * its parent. It becomes the room's current region, and the update runs at once.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public static class TechnicalRegionMaker
    {
        public static TechnicalRegion MakeTechnical(VisibleRegion region, TechnicalRegionTypes type)
        {
            Region parent = region?.ParentRegion;
            // A region without a parent, or one that already has this technical type, is returned
            // as is. In the no-parent case a non-technical region yields null.
            if (parent == null || (region as TechnicalRegion)?.TechnicalType == type)
                return region as TechnicalRegion;
            // The area is cloned so the new region does not share it with the removed one.
            var technical = new TechnicalRegion(type) { Area = region.Area.Clone(), FillsParent = region.FillsParent, Material = region.Material };
            int index = parent.Regions.IndexOf(region);
            foreach (Region inner in new List<Region>(region.Regions))
            {
                region.RemoveRegion(inner);
                technical.AddRegion(inner);
            }
            parent.RemoveRegion(region);
            parent.AddRegion(technical);
            // The region is taken out and reinserted at the old index, so siblings keep their
            // order whatever position AddRegion gave it.
            parent.Regions.Remove(technical);
            parent.Regions.Insert(index, technical);
            if (Get.CurRoom != null)
                Get.CurRoom.CurrentRegion = technical;
            ChangeManager.Invalidate(technical.Surface?.Construction, ChangeAspect.Construction);
            ChangeManager.PerformUpdate();
            return technical;
        }
    }
}
