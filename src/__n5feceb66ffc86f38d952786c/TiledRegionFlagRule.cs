using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace __n5feceb66ffc86f38d952786c
{
    /// <summary>"Create continuous image - vertically": the texture of the region's tiles runs on along each column.</summary>
    public class TiledRegionFlagRule : ClickCommand
    {
        private readonly TiledRegion m_region;

        public TiledRegionFlagRule(TiledRegion region)
        {
            m_region = region;
        }

        /// <summary>The tiles of the region's schema are all equally high and textured, so an image can run along a column.</summary>
        public static bool CanContainMirrorTiles(TiledRegion region)
        {
            var tiles = region?.TilingSchema?.Tiles;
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
