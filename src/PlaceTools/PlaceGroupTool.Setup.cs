/*
 * Chooses the group to place from the clipboard when pasting, from the shower group for the
 * shower-panel tool, or otherwise from the selector's current group. With no group the tool is
 * left without a preview; otherwise the preview and default mounting height come from the group.
 */
using EditorTools;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;

namespace PlaceTools
{
    internal sealed partial class PlaceGroupTool
    {
        protected override void OnSetupTool()
        {
            ToolTypes type = Get.UIManager.CurrentToolType;
            GroupObject group = type == ToolTypes.PasteGroup ? Priteza.Framework.Clipboard.Clipboard.GetDataReference()?.Object as GroupObject
                : type == ToolTypes.PlaceShowerPanel ? Get.GroupObjectSelector.ShowerGroup : Get.GroupObjectSelector.Current;
            if (group == null)
                return;
            LightObject = new GroupPreviewTool(group, false);
            Owner.DefaultMountingHeight = group.GetDefaultMountingHeight();
        }
    }
}
