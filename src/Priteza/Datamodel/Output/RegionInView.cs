using System;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Output
{
    /// <summary>
    /// A region as a plan or elevation drawing shows it: Matrix takes the region's surface coordinates to the
    /// drawing's; ReversedX tells that the drawing looks at the surface from behind (x mirrored).
    /// </summary>
    [Serializable]
    public class RegionInView
    {
        public RegionInView(Region region, AffineTransform matrix, bool reversedX)
        {
            Region = region;
            Matrix = matrix ?? new AffineTransform();
            ReversedX = reversedX;
        }

        public Region Region { get; private set; }

        public AffineTransform Matrix { get; private set; }

        public bool ReversedX { get; private set; }
    }
}
