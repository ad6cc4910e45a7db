/*
 * Material object that also holds an ObjectLight; the inherited Clone copies material and geometry
 * but keeps this same ObjectLight reference.
 */
using System;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Materials;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class LightMaterialObject3D : MaterialObejct3D
    {
        public LightMaterialObject3D(Material material, Geometry3D geometry, ObjectLight objectLight) : base(material, geometry)
        {
            ObjectLight = objectLight;
        }

        public ObjectLight ObjectLight { get; set; }
    }
}
