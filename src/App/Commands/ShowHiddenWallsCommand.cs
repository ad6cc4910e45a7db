/*
 * Shows every hidden wall on each level of the current building through WallVisibility, then
 * refreshes the 3D toolbar; the command needs a current building.
 */
using System.Linq;
using EditCommands;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;

namespace App.Commands
{
    public class ShowHiddenWallsCommand : ClickCommand
    {
        public override bool CheckWorkMode()
        {
            return Get.CurBuilding != null;
        }

        protected override void Run()
        {
            // The hidden walls are listed before any of them is shown.
            foreach (Wall wall in Get.CurBuilding.Levels.SelectMany(l => l.Walls).Where(w => w.Hidden).ToList())
                WallVisibility.HideElement(wall, false, this);
            Get.UIManager.StandardToolBar3D.UpdateToolBar();
        }
    }
}
