using System;
using Priteza.Framework;

namespace ApertureTools
{
    internal sealed partial class GroupObjectPlacementTool
    {
        /// <summary>The group moved is the room's current group (or the group of the current element), handed to the group selector the tool reads.</summary>
        public override bool CanActivate()
        {
            var group = Get.GetCurrentGroupObject(Get.UIManager.WorkMode);
            if (group != null)
                Get.GroupObjectSelector.Current = group;
            return base.CanActivate();
        }

        /// <summary>Another group became current: the move ends.</summary>
        private void GroupObjects_CurrentChanged(object sender, EventArgs e)
        {
            Get.UIManager.SetDefaultToolType();
        }
    }
}
