/*
 * Toggles a tiled region's horizontally continuous image flag and invalidates the graphics of the
 * region's surface construction. It is available only while editing is allowed and every tile in
 * the schema has the same width as the first.
 */
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public class TiledRegionHorizontalHandler : ClickCommand
    {
        private readonly TiledRegion m_region;

        public TiledRegionHorizontalHandler(TiledRegion region)
        {
            m_region = region;
        }

        public static bool CanContainEquidistantTiles(TiledRegion region)
        {
            var tiles = region?.TilingSchema?.Tiles;
            // A missing or empty tile list gives false, so tiles[0] is read only when at least one
            // tile exists.
            return tiles != null && tiles.Count > 0 && tiles.All(t => t.Width == tiles[0].Width);
        }

        public override bool CheckWorkMode()
        {
            return IsEditingAllowed() && CanContainEquidistantTiles(m_region);
        }

        public override bool Checked()
        {
            return m_region.ContinuousImageHorizontally;
        }

        protected override void Run()
        {
            m_region.ContinuousImageHorizontally = !m_region.ContinuousImageHorizontally;
            ChangeManager.Invalidate(this, m_region.Surface?.Construction, ChangeAspect.Graphical);
        }
    }
}
