using System;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace EditCommands
{
    public static class CurvedFacePlacement
    {
        // Where an element of width standing on the curved face of connector goes so that both ends of its back touch
        // the face: its origin (in the connector's frame) and the direction of its back in level coordinates (radians).
        // With inside the element is kept off the face by thickness on the bulging side. Null when the face is too
        // short.
        public static Tuple<Point3D, double> FitToCurvedFace(double width, double thickness, SideFaceConnector connector, bool inside)
        {
            var surface = connector.Face?.Surface;
            if (surface == null || width <= 0)
            {
                return null;
            }
            Matrix4D frame = connector.BaseMatrix;
            if (connector.Parent != null)
            {
                frame = frame * connector.Parent.GlobalMatrix;
            }
            // NaN means the connector location could not be projected onto the surface.
            Point2D start = surface.Project(frame.Transform(connector.Location));
            if (start.IsNaN())
            {
                return null;
            }
            Point3D p1 = surface.TransformTo3D(start), p2 = p1;
            double arc = width;
            // Three corrections scale the arc until the straight distance between its ends matches
            // width. A width of 100 with a first chord of 98 gives an arc of about 102.04, which
            // is then refined.
            for (int i = 0; i < 3; i++)
            {
                p2 = surface.TransformTo3D(new Point2D(start.X + arc, start.Y));
                double chord = p1.Distance(p2);
                // A near-zero chord would divide by zero, so the fit gives up.
                if (chord < 1e-6)
                {
                    return null;
                }
                arc *= width / chord;
            }
            // Fails when the arc runs past the connector's end, beyond a 1e-6 tolerance.
            if (start.X + arc > connector.Length + 1e-6)
            {
                return null;
            }
            if (inside)
            {
                // Both ends move by the same offset, taken along the normal at mid-arc.
                Vector3D normal = surface.GetNormalAt(new Point2D(start.X + arc / 2, start.Y));
                p1 = p1 + normal * thickness;
                p2 = p2 + normal * thickness;
            }
            // The origin goes back into the connector's frame; the angle is the heading of the
            // back in the level's XY plane.
            return Tuple.Create(frame.Inverse.Transform(p1), Math.Atan2(p2.Y - p1.Y, p2.X - p1.X));
        }
    }
}
