using System.Collections.Generic;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Priteza.Datamodel.Architect.Apertures
{
    /// <summary>An element with movable parts (door leaves, sashes) kept apart from its static model.</summary>
    public interface ISupportTransformableParts
    {
        List<TransformableGeometry> TransformableParts { get; }

        /// <summary>Builds the movable parts again for the element's current size.</summary>
        void UpdateTransformableParts();
    }
}
