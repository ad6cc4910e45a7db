/*
 * The base for all shapes: a subclass supplies only ToGeneralPath, and bounds, containment and
 * path iteration default to working on that path. Contains builds a new Area on each call,
 * flattening and unioning the shape again. Because each default calls ToGeneralPath, an override
 * of ToGeneralPath that relied on them would recurse.
 */
using System;

namespace Priteza.Geom2D.Shapes
{
    [Serializable]
    public abstract class Shape
    {
        public abstract GeneralPath ToGeneralPath();

        public virtual Rectangle2D GetBounds()
        {
            return ToGeneralPath().GetBounds();
        }

        public virtual bool Contains(Point2D point)
        {
            return new Area(this).Contains(point);
        }

        public virtual PathIterator GetPathIterator(AffineTransform transform)
        {
            return ToGeneralPath().GetPathIterator(transform);
        }

        public virtual PathIterator GetPathIterator(AffineTransform transform, double flatness)
        {
            return ToGeneralPath().GetPathIterator(transform, flatness);
        }
    }
}
