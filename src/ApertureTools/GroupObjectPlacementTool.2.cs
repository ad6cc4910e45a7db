using System;
using Priteza.Framework;

namespace ApertureTools
{
    internal sealed partial class GroupObjectPlacementTool
    {
        /// <summary>Another group became current: the move ends.</summary>
        private void GroupObjects_CurrentChanged(object sender, EventArgs e)
        {
            Get.UIManager.SetDefaultToolType();
        }
    }
}
