/*
 * A Mural that reports two of its base edges in plan: the back edge along its width and the left
 * edge along its thickness. Each edge is recomputed from the current GlobalMatrix on every read
 * and then flattened to XY. The edges therefore track moves and resizing.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public class CornerMural : Mural
    {
        /// <summary>
        /// Immutable pair of plan points describing one edge.
        /// </summary>
        public sealed class Side
        {
            public Side(Point2D startPoint, Point2D endPoint)
            {
                StartPoint = startPoint;
                EndPoint = endPoint;
            }

            public Point2D StartPoint { get; private set; }

            public Point2D EndPoint { get; private set; }
        }

        public CornerMural(double width, double thickness, double height) : base(width, thickness, height)
        {
        }

        public Side BackSide
        {
            get { return GetSide(new Point3D(0, 0, 0), new Point3D(Width, 0, 0)); }
        }

        public Side LeftSide
        {
            get { return GetSide(new Point3D(0, 0, 0), new Point3D(0, Thickness, 0)); }
        }

        private Side GetSide(Point3D start, Point3D end)
        {
            Matrix4D m = GlobalMatrix;
            // Z is dropped after the transform. For example, with an identity matrix and width
            // 900, the back side runs from (0, 0) to (900, 0).
            return new Side(m.Transform(start).ToPointXY(), m.Transform(end).ToPointXY());
        }
    }
}
