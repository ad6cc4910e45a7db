/*
 * Toggles a tiled region's vertically continuous image flag and invalidates the graphics of the
 * region's surface construction. It is available only while editing is allowed and every tile in
 * the schema has the same height as the first.
 */
using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public class TiledRegionFlagRule : ClickCommand
    {
        private readonly TiledRegion m_region;

        public TiledRegionFlagRule(TiledRegion region)
        {
            m_region = region;
        }

        public static bool CanContainMirrorTiles(TiledRegion region)
        {
            var tiles = region?.TilingSchema?.Tiles;
            // A missing or empty tile list gives false, so tiles[0] is read only when at least one
            // tile exists.
            return tiles != null && tiles.Count > 0 && tiles.All(t => t.Height == tiles[0].Height);
        }

        public override bool CheckWorkMode()
        {
            return IsEditingAllowed() && CanContainMirrorTiles(m_region);
        }

        public override bool Checked()
        {
            return m_region.ContinuousImageVertically;
        }

        protected override void Run()
        {
            m_region.ContinuousImageVertically = !m_region.ContinuousImageVertically;
            ChangeManager.Invalidate(this, m_region.Surface?.Construction, ChangeAspect.Graphical);
        }
    }
}
