/*
 * Region tool that selects the region under the mouse, adding to the selection while Control is
 * held.
 */
using Priteza.Datamodel.Regions;

namespace PlaceTools
{
    internal class RegionSelectTool : RegionToolBase
    {
        public RegionSelectTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Region Select Tool"; }
        }

        protected override void ApplyToRegion(Region region)
        {
            // Without input state the selection is replaced, not extended.
            RegionRegistry.SelectRegion(region, InputState != null && InputState.ControlKey);
        }
    }
}
