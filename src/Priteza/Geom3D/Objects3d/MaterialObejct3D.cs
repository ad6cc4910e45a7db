/*
 * Leaf of the object tree pairing one material with one geometry: a visit reports it once with its
 * combined matrix, and a baked matrix goes straight into the geometry.
 */
using System;
using Priteza.Datamodel.Materials;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class MaterialObejct3D : Object3D
    {
        public MaterialObejct3D(Material material, Geometry3D geometry)
        {
            Material = material;
            Geometry = geometry;
        }

        public Material Material { get; set; }

        public Geometry3D Geometry { get; set; }

        public override Object3D Clone()
        {
            // After the member copy, transform, material and geometry are replaced by copies, so
            // the clone can be moved or edited apart from the original.
            var result = (MaterialObejct3D)MemberwiseClone();
            result.Transform = CloneTransform();
            result.Material = Material?.Copy();
            result.Geometry = Geometry?.Clone();
            return result;
        }

        public override void VisitMaterialObjects(Matrix4D outer, Action<MaterialObejct3D, Matrix4D> action)
        {
            // The identity instance passes outer on unchanged, sparing a multiplication.
            action(this, Transform is IdentityTransform ? outer : Transform.BuildMatrix() * outer);
        }

        protected override void TransformGeometry(Matrix4D matrix)
        {
            Geometry?.ApplyTransform(matrix);
        }
    }
}
