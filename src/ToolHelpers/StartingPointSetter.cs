/*
 * Sets a tiled region's starting point and invalidates its construction. It does nothing for a
 * null region, a NaN point or an unchanged point.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;

namespace ToolHelpers
{
    public static class StartingPointSetter
    {
        public static void SetStartingPoint(TiledRegion region, Point2D point)
        {
            if (region == null || point.IsNaN() || region.StartingPoint == point)
                return;
            region.StartingPoint = point;
            ChangeManager.Invalidate(region.Surface?.Construction, ChangeAspect.Graphical);
        }
    }
}
