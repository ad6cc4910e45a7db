using Priteza.Datamodel.Regions;
using Priteza.Framework.ModuleCommunications;

namespace PlaceTools
{
    /// <summary>Trims the region clicked off its surface: the sub-region goes, its parent's covering shows again.</summary>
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
            if (parent == null || region is MainRegion || region.FillsParent)
                return;
            parent.RemoveRegion(region);
            parent.UpdateArea();
            ChangeManager.Invalidate(this, parent.Surface?.Construction, ChangeAspect.Structure);
        }
    }
}
