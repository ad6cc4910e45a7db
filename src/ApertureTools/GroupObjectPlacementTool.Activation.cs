/*
 * On activation, makes the current work mode's group object the selector's current one if there is
 * one, and returns to the default tool when the current group changes.
 */
using System;
using Priteza.Framework;

namespace ApertureTools
{
    internal sealed partial class GroupObjectPlacementTool
    {
        public override bool CanActivate()
        {
            var group = Get.GetCurrentGroupObject(Get.UIManager.WorkMode);
            if (group != null)
                Get.GroupObjectSelector.Current = group;
            return base.CanActivate();
        }

        private void GroupObjects_CurrentChanged(object sender, EventArgs e)
        {
            Get.UIManager.SetDefaultToolType();
        }
    }
}
