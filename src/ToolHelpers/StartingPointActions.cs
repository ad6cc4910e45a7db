/*
 * Shifts the tiling starting point of the current tiled region, or of every tiled region on the
 * same surface, by a vector. It then stores the previous points and refreshes the affected
 * constructions at once.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ToolHelpers
{
    public static class StartingPointActions
    {
        private static Dictionary<TiledRegion, Point2D> s_lastOldPoints;

        public static void Register(Vector2D difference, bool entireSurface)
        {
            var current = Get.CurRegion as TiledRegion;
            // Nothing happens unless the current region is a tiled region.
            if (current == null)
                return;
            List<TiledRegion> regions = entireSurface
                ? RegionRegistry.GetAllRegions().OfType<TiledRegion>().Where(r => r.Surface == current.Surface).ToList()
                : new List<TiledRegion> { current };
            // The old points are captured before shifting, so they hold the values from before the
            // move.
            var oldPoints = regions.ToDictionary(r => r, r => r.StartingPoint);
            foreach (TiledRegion region in regions)
                StartingPointSetter.SetStartingPoint(region, region.StartingPoint + difference);
            Register(regions, oldPoints);
        }

        public static void Register(List<TiledRegion> regions, Dictionary<TiledRegion, Point2D> oldPoints)
        {
            // Only regions that appear in oldPoints are kept, and a null map clears the stored
            // points.
            s_lastOldPoints = oldPoints == null ? null : regions.Where(oldPoints.ContainsKey).ToDictionary(r => r, r => oldPoints[r]);
            // Each distinct, non-null construction of the regions is invalidated graphically, and
            // the update runs immediately.
            ChangeManager.Invalidate(null, regions.Select(r => r.Surface?.Construction).Where(c => c != null).Distinct(), ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }
    }
}
