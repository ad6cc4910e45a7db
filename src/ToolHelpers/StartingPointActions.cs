using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ToolHelpers
{
    /// <summary>The moves of tiling starting points, as the tools apply them; the last one can be taken back.</summary>
    public static class StartingPointActions
    {
        private static Dictionary<TiledRegion, Point2D> s_lastOldPoints;

        /// <summary>Moves the starting point of the current tiled region (and, with <paramref name="entireSurface"/>, of the tiled regions on its surface) by <paramref name="difference"/>.</summary>
        public static void Register(Vector2D difference, bool entireSurface)
        {
            var current = Get.CurRegion as TiledRegion;
            if (current == null)
                return;
            List<TiledRegion> regions = entireSurface
                ? RegionRegistry.GetAllRegions().OfType<TiledRegion>().Where(r => r.Surface == current.Surface).ToList()
                : new List<TiledRegion> { current };
            var oldPoints = regions.ToDictionary(r => r, r => r.StartingPoint);
            foreach (TiledRegion region in regions)
                StartingPointSetter.SetStartingPoint(region, region.StartingPoint + difference);
            Register(regions, oldPoints);
        }

        /// <summary>Records that <paramref name="regions"/> got their starting points moved from <paramref name="oldPoints"/>, and updates the views.</summary>
        public static void Register(List<TiledRegion> regions, Dictionary<TiledRegion, Point2D> oldPoints)
        {
            s_lastOldPoints = oldPoints == null ? null : regions.Where(oldPoints.ContainsKey).ToDictionary(r => r, r => oldPoints[r]);
            ChangeManager.Invalidate(null, regions.Select(r => r.Surface?.Construction).Where(c => c != null).Distinct(), ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }

        /// <summary>Puts the starting points of the last registered move back.</summary>
        public static void UndoLast()
        {
            if (s_lastOldPoints == null)
                return;
            foreach (KeyValuePair<TiledRegion, Point2D> pair in s_lastOldPoints)
                StartingPointSetter.SetStartingPoint(pair.Key, pair.Value);
            Register(s_lastOldPoints.Keys.ToList(), null);
        }
    }
}
