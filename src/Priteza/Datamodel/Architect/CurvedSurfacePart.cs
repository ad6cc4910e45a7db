/*
 * One straight vertical strip of a CurvedSurface, between two plan points.
 */
using System;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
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

        public Plane CalculatePlane(CurvedSurface surface, double shiftX)
        {
            Vector2D d = (End - Start).Normalize();
            Vector3D ortX = new Vector3D(d.X, d.Y, 0);
            // Moving the origin back by shiftX lets the plane take the surface's running X. With
            // shiftX 1000, local X 1000 lands on Start.
            Point3D origin = new Point3D(Start, surface.BaseHeight) - ortX * shiftX;
            return new Plane(origin, ortX, Vector3D.OrtZ);
        }
    }
}
