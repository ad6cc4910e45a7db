/*
 * Inner node of the object tree holding child objects in a list; its transform is combined with
 * the outer one and passed down to every child, and null children are allowed and skipped.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class Object3DGroup : Object3D
    {
        public Object3DGroup()
        {
            Children = new List<Object3D>();
        }

        public List<Object3D> Children { get; private set; }

        public override Object3D Clone()
        {
            var result = new Object3DGroup { Name = Name, Transform = CloneTransform() };
            foreach (Object3D child in Children)
            {
                // Children are cloned deeply, keeping null entries in place so the copy has the
                // same count and order.
                result.Children.Add(child?.Clone());
            }
            return result;
        }

        public override void VisitMaterialObjects(Matrix4D outer, Action<MaterialObejct3D, Matrix4D> action)
        {
            Matrix4D matrix = Transform is IdentityTransform ? outer : Transform.BuildMatrix() * outer;
            foreach (Object3D child in Children)
            {
                child?.VisitMaterialObjects(matrix, action);
            }
        }

        protected override void TransformGeometry(Matrix4D matrix)
        {
            foreach (Object3D child in Children)
            {
                // Baking a matrix into a group means each child bakes it together with its own
                // transform.
                child?.CompileTransform(matrix);
            }
        }
    }
}
