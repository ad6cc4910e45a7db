/*
 * A serializable list of transformable geometries with nothing added.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class TransformableGeometryList : List<TransformableGeometry>
    {
    }
}
