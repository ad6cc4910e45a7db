using System;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    /// <summary>The frame (casing) of a door.</summary>
    [Serializable]
    public class DoorFrame : ApertureElement
    {
        public DoorFrame(Object3D geometry) : base(ElementType.DoorFrame, geometry)
        {
        }

        /// <summary>The frame's model as one object (a copy).</summary>
        public Object3D GetSingleGeometry()
        {
            return Geometry?.Clone() ?? new Object3DGroup();
        }
    }
}
