/*
 * Builds the 3D GUI primitives of a rotation gizmo inside one CustomGuiElement, which callers
 * display through GuiElement. Update replaces everything the element held with a circle around the
 * axis. It then adds a closed pie-slice outline for the swept angle, unless that outline is hidden
 * or the angle is too small. Update must be called again whenever the center, axis, radius or
 * angle changes.
 */
using System;
using System.Drawing;
using Priteza.Framework.Skin;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;

namespace ApertureTools
{
    public class TransformLightObjectInteractiveHandler
    {
        private readonly CustomGuiElement guiElement = new CustomGuiElement("TransformLightObjectInteractiveHandler::m_gui");

        public TransformModes Modes { get; set; }

        public bool HideRotationArc { get; set; }

        public bool HideArrows { get; set; }

        public GuiElement GuiElement
        {
            get { return guiElement; }
        }

        // Draws the gizmo round center about axis, with the arc of angle degrees.
        public void Update(Point3D center, Vector3D axis, double radius, double angle)
        {
            // Clearing first stops each call from stacking new primitives on top of those from the
            // previous call.
            guiElement.RemoveAllPrimitives();
            guiElement.AddPrimitive(new ColoredCircle3DPrimitive { Center = center, Normal = axis, Radius = (float)radius, NumberSegments = 64, Color = ColorSchema.TransformObjectIn3DColor, IsVisibleBehindObjectsInSpace = true, IsEnabled = true, ZOrder = 0.25f });
            // Below half a degree of either sign, only the circle is drawn; HideRotationArc
            // suppresses the arc at any angle.
            if (HideRotationArc || Math.Abs(angle) < 0.5)
                return;
            // u is the arc's start direction; when axis is close to Z, the cross product with Z
            // would be almost zero, so the X unit vector is used instead.
            Vector3D u = Math.Abs(axis.Z) > 0.9 ? Vector3D.OrtX : Vector3D.OrtZ.VectorProduct(axis);
            u.Normalize();
            var arc = new ColoredLines3DPrimitive { Color = Color.FromArgb(255, ColorSchema.ActiveControlColor), IsVisibleBehindObjectsInSpace = true, IsEnabled = true, ZOrder = 0.25f };
            // One segment per 5 degrees, with at least 2: 90 degrees gives 18 steps and 7 degrees
            // gives 2.
            int steps = Math.Max(2, (int)(Math.Abs(angle) / 5));
            Point3D previous = center + u * radius;
            arc.Lines.Add(new StreightLine3D(center, previous));
            for (int i = 1; i <= steps; i++)
            {
                // Rotates u by the fraction i/steps of the negated angle, converted to radians, so
                // the last point lands at the full angle.
                Point3D next = center + Matrix4D.BuildRotation(axis, -angle * i / steps * Math.PI / 180).Transform(u) * radius;
                arc.Lines.Add(new StreightLine3D(previous, next));
                previous = next;
            }
            // The spokes from the center to the first point and from the last point back close the
            // outline into a pie slice.
            arc.Lines.Add(new StreightLine3D(previous, center));
            guiElement.AddPrimitive(arc);
        }
    }
}
