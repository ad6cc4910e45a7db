/*
 * On a left-button release over a picked point, sets the camera's offset to the camera's distance
 * from that point. It then marks the point with a label showing that distance in millimetres and a
 * red, camera-facing circle, both visible behind objects.
 */
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;

namespace EditorTools
{
    internal partial class FocusPointTool
    {
        protected override void OnMouseUp()
        {
            Point3D point = PickPoint();
            Camera camera = Get.Camera;
            // Nothing happens when the pick misses (a NaN point), when there is no camera or input
            // state, or when the left button is not among the state's buttons.
            if (camera == null || point.IsNaN() || InputState == null || (InputState.MouseButtons & MouseButtons.Left) == 0)
                return;
            double distance = camera.Location.Distance(point);
            camera.Offset = distance;
            ClearFocusPointGui();
            // The label shows the distance without decimals; for example, 2345.6 shows as 2346 mm.
            focusPointBillboard = new BillboardPrimitive { Position = point, Text = distance.ToString("0", CultureInfo.CurrentCulture) + " mm", ForegroundColor = Color.White, BackgroundColor = Color.FromArgb(160, Color.Black), IsEnabled = true, IsVisibleBehindObjectsInSpace = true };
            focusPointGui.AddPrimitive(focusPointBillboard);
            focusPointGui.AddPrimitive(new ColoredCircle3DPrimitive { Center = point, Radius = 20, NumberSegments = 24, IsCameraFaced = true, Color = Color.Red, IsEnabled = true, IsVisibleBehindObjectsInSpace = true });
            ShowGui(focusPointGui);
            RefreshFocusPoint();
        }

        private void RefreshFocusPoint()
        {
            Redraw();
        }
    }
}
