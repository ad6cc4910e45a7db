/*
 * A serializable MuralOnFace subclass adding no members.
 */
using System;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Output
{
    [Serializable]
    public class MuralOnFaceEx : MuralOnFace
    {
    }
}
