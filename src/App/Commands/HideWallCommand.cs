/*
 * Hides the current wall, only while it is visible: the wall is recorded with the hidden-walls
 * manager, where UnhideLastWallCommand takes it back, and hidden through WallVisibility, then the
 * 3D toolbar is refreshed.
 */
using EditCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;

namespace App.Commands
{
    public class HideWallCommand : ClickCommand
    {
        public override bool CheckWorkMode()
        {
            return Get.CurWall != null && !Get.CurWall.Hidden;
        }

        protected override void Run()
        {
            Wall wall = Get.CurWall;
            HiddenWallsManager.Instance.AddHiddenWall(wall);
            WallVisibility.HideElement(wall, true, this);
            Get.UIManager.StandardToolBar3D.UpdateToolBar();
        }
    }
}
