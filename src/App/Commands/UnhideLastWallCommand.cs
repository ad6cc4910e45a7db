/*
 * Takes the wall last recorded by the hidden-walls manager and shows it again, then refreshes the
 * 3D toolbar; the command is always available.
 */
using EditCommands;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;

namespace App.Commands
{
    public class UnhideLastWallCommand : ClickCommand
    {
        public override bool CheckWorkMode()
        {
            return true;
        }

        protected override void Run()
        {
            WallVisibility.HideElement(HiddenWallsManager.Instance.TakeLastHiddenWall(), false, this);
            Get.UIManager.StandardToolBar3D.UpdateToolBar();
        }
    }
}
