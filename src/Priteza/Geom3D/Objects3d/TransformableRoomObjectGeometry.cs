/*
 * Room object geometry driven by a TransformableObject3DPart, which it creates when none is given
 * and links back to itself; its matrix is the part's turn and shift combined with the owner's
 * matrix.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class TransformableRoomObjectGeometry : TransformableGeometry
    {
        public TransformableRoomObjectGeometry(AbstractChild parent, Object3D geometry, TransformableObject3DPart part)
            : base(parent, geometry)
        {
            TransformablePart = part ?? new TransformableObject3DPart();
            TransformablePart.ParentGeometry = this;
            Children = new List<TransformableRoomObjectGeometry>();
        }

        public TransformableObject3DPart TransformablePart { get; private set; }

        public List<TransformableRoomObjectGeometry> Children { get; private set; }

        public TransformableRoomObjectGeometry Owner { get; private set; }

        public override Matrix4D GetMatrix()
        {
            Matrix4D matrix = TransformablePart.GetMatrix();
            // The part's own matrix comes before the owner's in the product, and the recursion
            // climbs the owner chain until a geometry with no owner.
            return Owner == null ? matrix : matrix * Owner.GetMatrix();
        }
    }
}
