using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Viewpoints
{
    /// <summary>A list of viewpoints (a tour, the custom viewpoints of the user).</summary>
    [Serializable]
    public class ViewpointCollection : List<Viewpoint>
    {
        public ViewpointCollection()
        {
        }

        public ViewpointCollection(IEnumerable<Viewpoint> viewpoints) : base(viewpoints)
        {
        }
    }
}
