/*
 * Contract for objects that expose a list of transformable geometry parts and can rebuild it.
 */
using System.Collections.Generic;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
    public interface ISupportTransformableParts
    {
        List<TransformableGeometry> TransformableParts { get; }

        void UpdateTransformableParts();
    }
}
