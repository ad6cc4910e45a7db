using System;

namespace Priteza.Geom3D.Objects3d
{
    // How a room object's part moves: turned by Angle radians about Axis through Origin, then shifted by Shift along
    // Direction. ParentGeometry is the geometry the part drives.
    [Serializable]
    public class TransformableObject3DPart
    {
        private double m_angle;
        private double m_shift;

        public Point3D Origin { get; set; }

        public Vector3D Axis { get; set; } = Vector3D.OrtZ;

        public Vector3D Direction { get; set; } = Vector3D.OrtY;

        public double MinAngle { get; set; }

        public double MaxAngle { get; set; }

        public double MaxShift { get; set; }

        public TransformableRoomObjectGeometry ParentGeometry { get; set; }

        public double Angle
        {
            get { return m_angle; }
            set { m_angle = Math.Max(Math.Min(MinAngle, MaxAngle), Math.Min(Math.Max(MinAngle, MaxAngle), value)); }
        }

        public double Shift
        {
            get { return m_shift; }
            set { m_shift = Math.Max(Math.Min(0, MaxShift), Math.Min(Math.Max(0, MaxShift), value)); }
        }

        public Matrix4D GetMatrix()
        {
            Vector3D direction = Direction;
            direction.Normalize();
            return BuildRotation(Origin, Axis, Angle) * Matrix4D.BuildTranslation(direction.X * Shift, direction.Y * Shift, direction.Z * Shift);
        }

        // A turn by angle radians about axis through origin.
        public static Matrix4D BuildRotation(Point3D origin, Vector3D axis, double angle)
        {
            if (angle == 0)
            {
                return new Matrix4D();
            }
            return Matrix4D.BuildTranslation(-origin.X, -origin.Y, -origin.Z) * Matrix4D.BuildRotation(axis, angle) * Matrix4D.BuildTranslation(origin.X, origin.Y, origin.Z);
        }
    }
}
