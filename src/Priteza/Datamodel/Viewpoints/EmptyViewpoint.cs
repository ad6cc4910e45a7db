using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>An empty slot of the viewpoint list: it holds no position and leaves the camera as it is.</summary>
    [Serializable]
    public class EmptyViewpoint : Viewpoint
    {
        public EmptyViewpoint() : base("Empty")
        {
        }

        public override void Apply(Camera camera)
        {
        }
    }
}
