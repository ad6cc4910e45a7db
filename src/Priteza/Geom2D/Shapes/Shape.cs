using System;

namespace Priteza.Geom2D.Shapes
{
    /// <summary>
    /// A plane figure given by its outline (like java.awt.Shape). Each shape can hand its outline on as a
    /// GeneralPath; bounds, containment and path iterators follow from it unless a shape knows better.
    /// </summary>
    [Serializable]
    public abstract class Shape
    {
        public abstract GeneralPath ToGeneralPath();

        public virtual Rectangle2D GetBounds()
        {
            return ToGeneralPath().GetBounds();
        }

        /// <summary>Whether the point lies inside the region the outline encloses (non-zero winding).</summary>
        public virtual bool Contains(Point2D point)
        {
            return new Area(this).Contains(point);
        }

        public virtual PathIterator GetPathIterator(AffineTransform transform)
        {
            return ToGeneralPath().GetPathIterator(transform);
        }

        /// <summary>The outline with its curves replaced by lines no farther than <paramref name="flatness"/> from them.</summary>
        public virtual PathIterator GetPathIterator(AffineTransform transform, double flatness)
        {
            return ToGeneralPath().GetPathIterator(transform, flatness);
        }
    }
}
