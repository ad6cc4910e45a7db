/*
 * Shows again the element that the hidden-elements manager last hid, then refreshes the 3D
 * toolbar.
 */
using EditCommands;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;

namespace App.Commands
{
    public class UnhideLastElementCommand : ClickCommand
    {
        protected override void Run()
        {
            HiddenElementsManager.Instance.UnhideLast();
            Get.UIManager.StandardToolBar3D.UpdateToolBar();
        }
    }
}
