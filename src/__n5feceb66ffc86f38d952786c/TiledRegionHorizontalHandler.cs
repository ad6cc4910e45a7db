using System.Linq;
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace __n5feceb66ffc86f38d952786c
{
    /// <summary>"Create continuous image - horizontally": the texture of the region's tiles runs on along each row.</summary>
    public class TiledRegionHorizontalHandler : ClickCommand
    {
        private readonly TiledRegion m_region;

        public TiledRegionHorizontalHandler(TiledRegion region)
        {
            m_region = region;
        }

        /// <summary>The tiles of the region's schema are all equally wide and textured, so an image can run along a row.</summary>
        public static bool CanContainEquidistantTiles(TiledRegion region)
        {
            var tiles = region?.TilingSchema?.Tiles;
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
