/*
 * Room object geometry exposing the shift of its part; reads and writes go through to the part.
 */
using System;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class TranslatalbeRoomObjectGeometry : TransformableRoomObjectGeometry
    {
        public TranslatalbeRoomObjectGeometry(AbstractChild parent, Object3D geometry, TransformableObject3DPart part)
            : base(parent, geometry, part)
        {
        }

        public double Shift
        {
            get { return TransformablePart.Shift; }
            // The part clamps the shift between 0 and MaxShift, whichever sign MaxShift has; e.g.
            // MaxShift −30 allows −30 to 0.
            set { TransformablePart.Shift = value; }
        }

        public double MaxShift
        {
            get { return TransformablePart.MaxShift; }
        }
    }
}
