/*
 * A door-frame element that can hand out a detached copy of its geometry.
 */
using System;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    [Serializable]
    public class DoorFrame : ApertureElement
    {
        public DoorFrame(Object3D geometry) : base(ElementType.DoorFrame, geometry)
        {
        }

        public Object3D GetSingleGeometry()
        {
            // A clone is returned so callers cannot change the stored geometry, and a null
            // geometry yields an empty group.
            return Geometry?.Clone() ?? new Object3DGroup();
        }
    }
}
