/*
 * Pairs a fixed element-type tag with replaceable 3D geometry for one part of an aperture.
 */
using System;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    [Serializable]
    public class ApertureElement
    {
        public ApertureElement(ElementType elementType, Object3D geometry)
        {
            ElementType = elementType;
            Geometry = geometry;
        }

        public ElementType ElementType { get; private set; }

        public Object3D Geometry { get; set; }
    }
}
