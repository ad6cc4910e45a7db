using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>
    /// A viewpoint the user stored from the camera. CustomViewpointIndex numbers it among the user's viewpoints
    /// (its default name comes from ViewpointShell.GetName(index)); -1 when it has no number.
    /// </summary>
    [Serializable]
    public class CustomViewpoint : Viewpoint
    {
        public CustomViewpoint() : this(-1)
        {
        }

        public CustomViewpoint(int customViewpointIndex) : base("Custom" + (customViewpointIndex + 1))
        {
            CustomViewpointIndex = customViewpointIndex;
        }

        public CustomViewpoint(int customViewpointIndex, Camera camera) : this(customViewpointIndex)
        {
            Assign(camera);
        }

        public int CustomViewpointIndex { get; set; }
    }
}
