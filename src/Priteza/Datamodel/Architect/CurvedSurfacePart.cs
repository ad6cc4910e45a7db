using System;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    /// <summary>One flat strip of a curved surface: a straight piece of its outline on the ground, extruded upwards.</summary>
    [Serializable]
    public class CurvedSurfacePart
    {
        public CurvedSurfacePart(Point2D start, Point2D end)
        {
            Start = start;
            End = end;
        }

        public Point2D Start { get; private set; }

        public Point2D End { get; private set; }

        public double RealLength
        {
            get { return Start.Distance(End); }
        }

        /// <summary>
        /// The strip's plane in the construction's coordinates, placed so that the surface coordinate x (which is
        /// <paramref name="shiftX"/> at the strip's start) maps onto it directly.
        /// </summary>
        public Plane CalculatePlane(CurvedSurface surface, double shiftX)
        {
            Vector2D d = (End - Start).Normalize();
            Vector3D ortX = new Vector3D(d.X, d.Y, 0);
            Point3D origin = new Point3D(Start, surface.BaseHeight) - ortX * shiftX;
            return new Plane(origin, ortX, Vector3D.OrtZ);
        }
    }
}
