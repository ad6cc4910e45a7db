/*
 * Region tool that removes a clicked sub-region from its parent, handling one region per press.
 */
using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace PlaceTools
{
    internal sealed class RegionTrimTool : RegionToolBase
    {
        public RegionTrimTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Region Trim Tool"; }
        }

        public override bool SupportsMultiSelect
        {
            get { return false; }
        }

        protected override void ApplyToRegion(Region region)
        {
            Region parent = region.ParentRegion;
            // Main regions, regions with no parent and regions that fill their parent are left
            // unchanged.
            if (parent == null || region is MainRegion || region.FillsParent)
                return;
            parent.RemoveRegion(region);
            // The parent's area is recomputed after the removal, and its construction is
            // invalidated so its structure is rebuilt.
            parent.UpdateArea();
            ChangeManager.Invalidate(this, parent.Surface?.Construction, ChangeAspect.Structure);
        }
    }
}
