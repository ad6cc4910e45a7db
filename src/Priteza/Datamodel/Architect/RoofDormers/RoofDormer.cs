/*
 * A Construction that also implements IAperturable and adds no members of its own.
 */
using System;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.RoofDormers
{
    [Serializable]
    public class RoofDormer : Construction, IAperturable
    {
    }
}
