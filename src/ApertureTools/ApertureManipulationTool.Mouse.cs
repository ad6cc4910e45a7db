/*
 * Lets the user drag a picked part of an aperture to change its opening. Mouse down stores the
 * part and its starting angle or shift. Each move sets the value from the pixel offset to
 * AnchorPoint and updates the scene, and mouse up hides the indicator and clears the part and
 * anchor. A floating indicator follows the mouse and shows the value in degrees or millimetres.
 */
using System;
using System.Globalization;
using EditorTools;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;
using WPFControls.Controls;

namespace ApertureTools
{
    internal abstract partial class ApertureManipulationTool<T>
    {
        /// <summary>
        /// Drag scales: 0.5 degrees per pixel for rotation, 2 mm per pixel for shifting.
        /// </summary>
        private const double DegreesPerPixel = 0.5, MillimetresPerPixel = 2;

        /// <summary>
        /// Value at mouse down. Moves are applied relative to it rather than added up step by step.
        /// </summary>
        private double startValue;

        protected ApertureManipulationTool(ToolManager2 manager, string cursorName) : base(manager)
        {
            m_Cursor = Get.SkinManager.GetCursorById(cursorName);
            IndicationWindow = new ObjectOpeningIndicationWindow();
        }

        protected override void HandleInput(int input)
        {
            if (input == MouseDownInput)
            {
                Aperture = PickedObject as T;
                // A pick that is not a T ends the input here; all later input is ignored while no
                // part is held.
                if (Aperture == null)
                    return;
                startValue = GetValue();
                OnActivating();
            }
            else if (Aperture == null)
            {
                return;
            }
            base.HandleInput(input);
        }

        protected override void OnMouseMove()
        {
            if (InputState == null || AnchorPoint.IsNaN())
                return;
            // dy grows as the mouse moves up, since screen Y grows downward.
            double dx = InputState.MousePosition.X - AnchorPoint.X, dy = AnchorPoint.Y - InputState.MousePosition.Y;
            var rotatable = Aperture as RotatableGeometry;
            if (rotatable != null)
                rotatable.Angle = startValue + dx * DegreesPerPixel * Math.PI / 180;
            var translatable = Aperture as Priteza.Geom3D.Objects3d.TranslatableGeometry;
            // Both axes add up, e.g. 10 px right and 5 px up give 30 mm more shift.
            if (translatable != null)
                translatable.Shift = startValue + (dx + dy) * MillimetresPerPixel;
            // Invalidates the aperture from CreateAperture, or the part's parent when that returns
            // null.
            ChangeManager.Invalidate(this, CreateAperture() ?? (object)Aperture.Parent, ChangeAspect.Geometry);
            ChangeManager.PerformUpdate();
            UpdateIndicatorPosition(false);
        }

        protected override void OnMouseUp()
        {
            if (IndicationWindow.IsVisible)
                IndicationWindow.Hide();
            Aperture = null;
            AnchorPoint = Point2D.NaN;
        }

        private double GetValue()
        {
            var rotatable = Aperture as RotatableGeometry;
            if (rotatable != null)
                return rotatable.Angle;
            var translatable = Aperture as Priteza.Geom3D.Objects3d.TranslatableGeometry;
            // Parts neither rotatable nor translatable read as 0.
            return translatable != null ? translatable.Shift : 0;
        }

        protected void UpdateIndicatorPosition(bool first)
        {
            double x, y, gap;
            GetDimensions(out x, out y, out gap);
            System.Drawing.Point mouse = System.Windows.Forms.Control.MousePosition;
            // The window is offset from the mouse by a tenth of the gap on both axes.
            IndicationWindow.Left = mouse.X + gap / 10;
            IndicationWindow.Top = mouse.Y + gap / 10;
            UpdateState();
        }

        // Shows the part's current opening (degrees or millimetres) in the indicator.
        protected void UpdateState()
        {
            if (Aperture == null)
                return;
            // Uses the absolute angle, so -π/2 shows as "90°".
            IndicationWindow.Value = Aperture is RotatableGeometry
                ? Math.Round(Math.Abs(GetValue()) * 180 / Math.PI).ToString(CultureInfo.CurrentCulture) + "°"
                : Math.Round(GetValue()).ToString(CultureInfo.CurrentCulture) + " mm";
        }

        protected void GetPartDimensions(out double x, out double y, out double gap)
        {
            BoundingBox box = Aperture?.Geometry?.CalculateBoundingBox();
            // DefaultSize stands in when there is no geometry or its box is empty; y is the Z
            // extent.
            x = box == null || box.IsEmpty ? DefaultSize : box.SizeX;
            y = box == null || box.IsEmpty ? DefaultSize : box.SizeZ;
            gap = DefaultSize;
        }
    }
}
