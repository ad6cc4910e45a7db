/*
 * Lets the rotate tool turn by dragging and picks its axis from the edit mode, which a press sets
 * from the modifier keys when no mode is set.
 */
using Priteza.Geom3D;

namespace ApertureTools
{
    internal partial class RotateObjectTool
    {
        protected override bool RotatesByDrag
        {
            get { return true; }
        }

        protected override void OnMouseDown()
        {
            if (editSettings.Modes == EditMode.Not && InputState != null)
                editSettings.Modes = InputState.ShiftKey ? EditMode.X : InputState.ControlKey ? EditMode.Y : EditMode.NormalZ;
            base.OnMouseDown();
        }

        private Vector3D GetEditAxis()
        {
            // X wins when both flags are set; otherwise Y, else Z.
            if ((editSettings.Modes & EditMode.X) == EditMode.X)
                return Vector3D.OrtX;
            return (editSettings.Modes & EditMode.Y) == EditMode.Y ? Vector3D.OrtY : Vector3D.OrtZ;
        }
    }
}
