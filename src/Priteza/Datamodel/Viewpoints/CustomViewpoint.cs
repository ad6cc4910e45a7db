/*
 * A user viewpoint numbered from zero but named from one, e.g. index 0 gives Custom1; the second
 * constructor then takes the camera's settings via Assign.
 */
using System;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Viewpoints
{
    [Serializable]
    public class CustomViewpoint : Viewpoint
    {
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
