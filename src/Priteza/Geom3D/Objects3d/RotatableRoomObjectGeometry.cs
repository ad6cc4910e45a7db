/*
 * Room object geometry exposing the turn of its part; angle and limit live in the
 * TransformableObject3DPart, so reads and writes here go straight to it.
 */
using System;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class RotatableRoomObjectGeometry : TransformableRoomObjectGeometry
    {
        public RotatableRoomObjectGeometry(AbstractChild parent, Object3D geometry, TransformableObject3DPart part)
            : base(parent, geometry, part)
        {
        }

        public double Angle
        {
            get { return TransformablePart.Angle; }
            // The part clamps the value to its own angle range.
            set { TransformablePart.Angle = value; }
        }

        public double MaxAngle
        {
            get { return TransformablePart.MaxAngle; }
        }
    }
}
