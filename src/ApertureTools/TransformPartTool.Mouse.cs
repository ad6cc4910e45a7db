/*
 * Drags a part of a picked room object with the left button. A press keeps the geometry if it
 * suits the part kind and opens the value window, each move turns or shifts it by the vertical
 * mouse travel and redraws, and release clears the state. A null transformGeometry or a NaN
 * LastPoint means no drag is running.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using EditorTools;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace ApertureTools
{
    internal abstract partial class TransformPartTool
    {
        /// <summary>
        /// One pixel of travel turns the part half a degree or shifts it by 2 units, which are
        /// shown as millimetres.
        /// </summary>
        private const double DegreesPerPixel = 0.5, MillimetresPerPixel = 2;

        protected override void OnMouseDown()
        {
            transformGeometry = PickedObject as TransformableRoomObjectGeometry;
            // A rotation tool needs rotatable geometry and any other kind needs translatable
            // geometry; on a mismatch the geometry is dropped, so the following moves do nothing.
            bool fits = PartKindValue == PartKind.Rotation ? transformGeometry is RotatableRoomObjectGeometry : transformGeometry is TranslatalbeRoomObjectGeometry;
            if (!fits)
            {
                transformGeometry = null;
                return;
            }
            LastPoint = InputState.MousePosition;
            ShowValue();
            openingWindow.Show();
        }

        protected override void OnMouseMove()
        {
            if (transformGeometry == null || LastPoint.IsNaN() || (InputState.MouseButtons & MouseButtons.Left) == 0)
                return;
            // Screen Y grows downwards, so moving up gives a positive delta: going from y 200 to
            // 190 gives a delta of 10, which is a turn of 5 degrees (about 0.087 radians) or a
            // shift of 20.
            double delta = LastPoint.Y - InputState.MousePosition.Y;
            LastPoint = InputState.MousePosition;
            var rotatable = transformGeometry as RotatableRoomObjectGeometry;
            if (rotatable != null)
                rotatable.Angle += delta * DegreesPerPixel * Math.PI / 180;
            var translatable = transformGeometry as TranslatalbeRoomObjectGeometry;
            if (translatable != null)
                translatable.Shift += delta * MillimetresPerPixel;
            ChangeManager.Invalidate(this, transformGeometry, ChangeAspect.Geometry);
            HideRotatedChildren(transformGeometry as TransformableRoomObjectGeometry, ChangeAspect.Geometry);
            ChangeManager.Invalidate(this, transformGeometry.Parent, ChangeAspect.Geometry);
            ChangeManager.PerformUpdate();
            ShowValue();
        }

        protected override void OnMouseUp()
        {
            transformGeometry = null;
            LastPoint = Point2D.NaN;
            if (openingWindow.IsVisible)
                openingWindow.Hide();
        }

        private void ShowValue()
        {
            var rotatable = transformGeometry as RotatableRoomObjectGeometry;
            var translatable = transformGeometry as TranslatalbeRoomObjectGeometry;
            openingWindow.Value = rotatable != null
                ? Math.Round(Math.Abs(rotatable.Angle) * 180 / Math.PI).ToString(CultureInfo.CurrentCulture) + "°"
                : Math.Round(translatable?.Shift ?? 0).ToString(CultureInfo.CurrentCulture) + " mm";
            System.Drawing.Point mouse = Control.MousePosition;
            openingWindow.Left = mouse.X + 16;
            openingWindow.Top = mouse.Y + 16;
        }
    }
}
