/*
 * Variant of the region delete, bound to Shift+Del, that calls Remove with keepInner true, so the
 * deleted region's children move into its parent instead of disappearing with it.
 */
using System.Windows.Forms;
using Priteza.Datamodel.Regions;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public class DeleteRuleAlt : DeleteRule
    {
        public override string DisplayName()
        {
            return "Delete region, keep inner regions";
        }

        public override Shortcut Shortcut()
        {
            return System.Windows.Forms.Shortcut.ShiftDel;
        }

        protected override void Run()
        {
            Region region = Get.CurRegion;
            Remove(region, true);
            ChangeManager.Invalidate(this, region.Surface?.Construction, ChangeAspect.Construction);
        }
    }
}
