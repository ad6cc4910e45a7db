/*
 * Deletes the current region from its parent region. Run drops the inner regions together with it,
 * and the protected Remove helper can instead lift them one level up into the parent when
 * keepInner is true. After removal the parent recomputes its area, and if the room's current
 * region was the removed one, the parent becomes current. Run then invalidates the surface's
 * construction.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public class DeleteRule : ClickCommand
    {
        /// <summary>
        /// Only regions with a parent qualify, so a surface's top region is never offered. Remove
        /// relies on this because it dereferences ParentRegion without a check.
        /// </summary>
        public override bool CheckWorkMode()
        {
            Region region = Get.CurRegion;
            return IsEditingAllowed() && region != null && region.ParentRegion != null;
        }

        public override string DisplayName()
        {
            return "Delete region";
        }

        public override Shortcut Shortcut()
        {
            return System.Windows.Forms.Shortcut.Del;
        }

        protected override void Run()
        {
            Region region = Get.CurRegion;
            Remove(region, false);
            ChangeManager.Invalidate(this, region.Surface?.Construction, ChangeAspect.Construction);
        }

        protected static void Remove(Region region, bool keepInner)
        {
            Region parent = region.ParentRegion;
            if (keepInner)
            {
                // The loop runs over a copy because RemoveRegion changes region.Regions while it
                // runs.
                foreach (Region inner in new System.Collections.Generic.List<Region>(region.Regions))
                {
                    region.RemoveRegion(inner);
                    parent.AddRegion(inner);
                }
            }
            parent.RemoveRegion(region);
            parent.UpdateArea();
            if (Get.CurRoom != null && Get.CurRoom.CurrentRegion == region)
                Get.CurRoom.CurrentRegion = parent;
        }
    }
}
