/*
 * DoorAperture is a standard aperture for doors. Its opening type comes from the aperture type,
 * and it registers its frame as a DoorFrame element. It adds one leaf, two leaves split at
 * mid-width, or an up-and-over panel whose rotation it reconfigures.
 */
using System;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public class DoorAperture : StandardAperture
    {
        public DoorAperture(double width, double height) : this(ApertureTypes.SingleDoor, width, height)
        {
        }

        public DoorAperture(ApertureTypes type, double width, double height) : base(type, width, height)
        {
            // DoubleDoor maps to DoubleDoor, GarageDoor to UpAndOver, and every other type to
            // Door.
            OpeningType = type == ApertureTypes.DoubleDoor ? OpeningType.DoubleDoor : type == ApertureTypes.GarageDoor ? OpeningType.UpAndOver : OpeningType.Door;
            HandleFileName = "DoorHandle.wrl";
        }

        protected override void AddFrameElement(Object3D frame)
        {
            Elements.Add(new DoorFrame(frame));
        }

        protected override void BuildMovableParts()
        {
            double f = FrameWidth, w = Width, top = Height - f;
            switch (OpeningType)
            {
                case OpeningType.DoubleDoor:
                    AddLeaf(f, w / 2, 0, top, f, false, Math.PI / 2);
                    AddLeaf(w / 2, w - f, 0, top, w - f, false, Math.PI / 2);
                    break;
                case OpeningType.UpAndOver:
                    AddLeaf(f, w - f, 0, top, f, false, 0);
                    // Relies on AddLeaf having just appended a RotatableGeometry as the last
                    // transformable part; the cast throws if it did not.
                    RotatableGeometry panel = (RotatableGeometry)TransformableParts[TransformableParts.Count - 1];
                    // Moves the panel's pivot to the top of the opening at depth FrameY, turns it
                    // about the X axis and allows at most 90 degrees.
                    panel.Origin = new Point3D(0, FrameY, top);
                    panel.Axis = Vector3D.OrtX;
                    panel.MaxAngle = Math.PI / 2;
                    break;
                default:
                    AddLeaf(f, w - f, 0, top, f, false, Math.PI / 2);
                    break;
            }
        }
    }
}
