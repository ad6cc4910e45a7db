using System;
using System.Collections.Generic;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>A movable part of a room object; its Children are parts mounted on it, which move with it.</summary>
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

        /// <summary>The part this one is mounted on, or null.</summary>
        public TransformableRoomObjectGeometry Owner { get; private set; }

        public void AddChild(TransformableRoomObjectGeometry child)
        {
            child.Owner = this;
            Children.Add(child);
        }

        /// <summary>The part's own movement followed by the movements of the parts it is mounted on.</summary>
        public override Matrix4D GetMatrix()
        {
            Matrix4D matrix = TransformablePart.GetMatrix();
            return Owner == null ? matrix : matrix * Owner.GetMatrix();
        }
    }
}
