/*
 * Builds a countertop slab as a textured, single-sided box. X runs from 0 to the countertop Width
 * and Y from 0 to its Thickness, capped at maxDepth. Z runs from slabThickness below Height up to
 * Height, but never below 0.
 */
using System;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D
{
    public static class CountertopGeometryBuilder
    {
        public static IndexedFaceSet CreateCountertopGeometry(CounterTopMural countertop, double slabThickness, double maxDepth)
        {
            double top = countertop.Height, depth = Math.Min(countertop.Thickness, maxDepth);
            return GeometryBuilder.BuildBox(new BoundingBox(0, 0, Math.Max(0, top - slabThickness), countertop.Width, depth, top), true, false);
        }
    }
}
