/*
 * Opens the properties dialog on a textured region's material, also passing the region's surface
 * construction, or the region itself when there is none. It is available only for a non-null
 * region while editing is allowed.
 */
using App.RoomEditor;
using Priteza.Datamodel.Regions;

namespace EditCommands
{
    public class RegionRule : ClickCommand
    {
        private readonly TexturedRegion m_region;

        public RegionRule(TexturedRegion region)
        {
            m_region = region;
        }

        public override bool CheckWorkMode()
        {
            return m_region != null && IsEditingAllowed();
        }

        protected override void Run()
        {
            PropertiesDialog.Edit("Textured region properties", m_region.Material, m_region.Surface?.Construction ?? (object)m_region);
        }
    }
}
