/*
 * Tool that copies a clicked object: on left-button release it finds the group, room object or
 * aperture under the mouse, places it on the framework clipboard and switches to the matching
 * paste tool.
 */
using System.Windows.Forms;
using App.RoomEditor;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;

namespace PlaceTools
{
    internal sealed class CopyObjectTool : ToolBase
    {
        public CopyObjectTool(EditorTools.ToolManager2 manager) : base(manager)
        {
        }

        public override string InternalDescription
        {
            get { return "Copy Object Tool"; }
        }

        public override Cursor ToolCursor
        {
            get { return Cursors.Hand; }
        }

        protected override void OnMouseUp()
        {
            // Acts only on release of the left button.
            if (InputState == null || (InputState.MouseButtons & MouseButtons.Left) == 0)
                return;
            object picked = PickedObject;
            // All three lookups run on the same picked object; the checks below choose which one
            // is used.
            GroupObject group = SceneLookup.FindGroupOfObject(picked);
            Aperture aperture = SceneLookup.GetApertureOf(picked);
            RoomObject roomObject = SceneLookup.GetRoomObjectOf(picked);
            // A group wins over a room object, and a room object wins over an aperture, so
            // clicking an object inside a group copies the whole group. If nothing matches,
            // nothing happens.
            if (group != null)
                Paste(group, ToolTypes.PasteGroup);
            else if (roomObject != null)
                Paste(roomObject, ToolTypes.PasteSanitary);
            else if (aperture != null)
                Paste(aperture, ToolTypes.PasteWindow);
        }

        private static void Paste(object element, ToolTypes pasteTool)
        {
            // The clipboard is filled before the tool switch, so the paste tool finds the data
            // when it starts.
            Priteza.Framework.Clipboard.Clipboard.SetData(element);
            Get.UIManager.SetCurrentToolType(pasteTool);
        }
    }
}
