/*
 * Shows again every hidden element in every room on each level of the current building, then
 * refreshes the 3D toolbar; the command needs a current building.
 */
using System.Linq;
using EditCommands;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;

namespace App.Commands
{
    public class ShowHiddenObjectsCommand : ClickCommand
    {
        public override bool CheckWorkMode()
        {
            return Get.CurBuilding != null;
        }

        protected override void Run()
        {
            // ToList gathers them all before the first one is shown.
            foreach (RoomElement element in Get.CurBuilding.Levels.SelectMany(l => l.Rooms).SelectMany(r => r.GetAllChildElements()).Where(e => e.Hidden).ToList())
                HiddenElementsManager.Instance.SetHidden(element, false);
            Get.UIManager.StandardToolBar3D.UpdateToolBar();
        }
    }
}
