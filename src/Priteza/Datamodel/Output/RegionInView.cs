/*
 * Pairs a region with an affine transform and a reversed-X flag, all read-only from outside.
 */
using System;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Output
{
    [Serializable]
    public class RegionInView
    {
        public Region Region { get; private set; }

        public AffineTransform Matrix { get; private set; }

        public bool ReversedX { get; private set; }
    }
}
