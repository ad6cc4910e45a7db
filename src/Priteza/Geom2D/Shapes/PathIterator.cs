/*
 * A forward-only cursor over an array of segment types and a flat array of coordinates, read in
 * the IsDone, CurrentSegment, Next loop that GeneralPath uses. m_offset tracks where the current
 * segment's coordinates start and advances by CoordCount on each Next.
 */
using System;

namespace Priteza.Geom2D.Shapes
{
    public enum PathIteratorSeg
    {
        Move = 0,
        Line = 1,
        Quad = 2,
        Cubic = 3,
        Close = 4
    }

    public class PathIterator
    {
        private readonly PathIteratorSeg[] m_types;
        private readonly double[] m_coords;
        private int m_index;
        private int m_offset;

        /// <summary>
        /// Keeps the given arrays themselves, not copies of them.
        /// </summary>
        public PathIterator(PathIteratorSeg[] types, double[] coords)
        {
            m_types = types;
            m_coords = coords;
        }

        public bool IsDone()
        {
            return m_index >= m_types.Length;
        }

        public void Next()
        {
            m_offset += CoordCount(m_types[m_index]);
            m_index++;
        }

        /// <summary>
        /// The buffer must hold at least six values for cubic segments. Calling this or Next once
        /// IsDone is true reads past the end of the type array.
        /// </summary>
        public PathIteratorSeg CurrentSegment(double[] coords)
        {
            PathIteratorSeg type = m_types[m_index];
            Array.Copy(m_coords, m_offset, coords, 0, CoordCount(type));
            return type;
        }

        /// <summary>
        /// A close carries no point; a move or line carries one point; a quadratic carries a
        /// control point and an end point; a cubic carries two control points and an end point.
        /// </summary>
        internal static int CoordCount(PathIteratorSeg type)
        {
            switch (type)
            {
                case PathIteratorSeg.Close: return 0;
                case PathIteratorSeg.Quad: return 4;
                case PathIteratorSeg.Cubic: return 6;
                default: return 2;
            }
        }
    }
}
