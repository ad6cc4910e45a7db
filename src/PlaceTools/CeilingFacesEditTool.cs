/*
 * Region selection limited to regions whose surface belongs to a room ceiling.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;

namespace PlaceTools
{
    internal sealed class CeilingFacesEditTool : RegionSelectTool
    {
        public CeilingFacesEditTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Ceiling Faces Edit Tool"; }
        }

        protected override void ApplyToRegion(Region region)
        {
            // Other regions, and regions with no surface, are ignored, so they are neither
            // selected nor recorded.
            if (region.Surface?.Construction is RoomCeil)
                base.ApplyToRegion(region);
        }
    }
}
