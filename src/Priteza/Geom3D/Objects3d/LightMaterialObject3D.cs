using System;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Materials;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>A glowing piece of a model: its mesh gives the light ObjectLight (a lamp's bulb, a LED strip).</summary>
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
