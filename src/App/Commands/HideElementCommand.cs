/*
 * Hides the selected elements of the current room or, when none are selected, the current room
 * object or else the current mural, then refreshes the 3D toolbar.
 */
using System.Collections.Generic;
using EditCommands;
using Priteza.Datamodel.Architect;
using Priteza.Framework;
using Priteza.Framework.HiddenElements;

namespace App.Commands
{
    public class HideElementCommand : ClickCommand
    {
        protected override void Run()
        {
            List<RoomElement> elements = Get.CurRoom?.GetSelectedElements() ?? new List<RoomElement>();
            if (elements.Count == 0)
                elements.Add((RoomElement)Get.CurRoomObject ?? Get.CurMural);
            foreach (RoomElement element in elements)
                HiddenElementsManager.Instance.SetHidden(element, true);
            Get.UIManager.StandardToolBar3D.UpdateToolBar();
        }
    }
}
