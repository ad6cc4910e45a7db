/*
 * A viewpoint whose Apply leaves the camera unchanged.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class EmptyViewpoint : Viewpoint
    {
        public override void Apply(Camera camera)
        {
        }
    }
}
