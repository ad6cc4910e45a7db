using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Regions;

namespace PlaceTools
{
    /// <summary>Selects the regions of the ceiling clicked (Ctrl: adds to the selection) to edit them.</summary>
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
            if (region.Surface?.Construction is RoomCeil)
                base.ApplyToRegion(region);
        }
    }
}
