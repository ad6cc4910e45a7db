using System;
using Priteza.Datamodel.Priteza.Datamodel.Architect.Murals;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D
{
    /// <summary>Builds the worktop slab of a countertop.</summary>
    public static class CountertopGeometryBuilder
    {
        /// <summary>
        /// The slab of <paramref name="slabThickness"/> on top of the countertop, at most <paramref name="maxDepth"/>
        /// deep from its back, in the countertop's own coordinates.
        /// </summary>
        public static IndexedFaceSet CreateCountertopGeometry(CounterTopMural countertop, double slabThickness, double maxDepth)
        {
            double top = countertop.Height, depth = Math.Min(countertop.Thickness, maxDepth);
            return GeometryBuilder.BuildBox(new BoundingBox(0, 0, Math.Max(0, top - slabThickness), countertop.Width, depth, top), true, false);
        }
    }
}
