/*
 * A serializable List of Viewpoint, either empty or filled from any sequence of viewpoints.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Viewpoints
{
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
