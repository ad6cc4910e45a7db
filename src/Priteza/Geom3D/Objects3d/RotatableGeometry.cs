/*
 * Turnable part of a model element whose matrix is rebuilt from its origin, axis and clamped angle
 * on every GetMatrix call.
 */
using System;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D.Objects3d
{
    // A part turned by Angle radians about Axis through Origin (a door leaf or a window sash).
    [Serializable]
    public class RotatableGeometry : TransformableGeometry
    {
        private double m_angle;

        public RotatableGeometry(AbstractChild parent, Object3D geometry, Point3D origin, Vector3D axis, double maxAngle)
            : base(parent, geometry)
        {
            Origin = origin;
            Axis = axis;
            MaxAngle = maxAngle;
        }

        public Point3D Origin { get; set; }

        public Vector3D Axis { get; set; }

        /// <summary>
        /// Left at 0 unless set, so by default the range runs between 0 and MaxAngle.
        /// </summary>
        public double MinAngle { get; set; }

        public double MaxAngle { get; set; }

        public double Angle
        {
            get { return m_angle; }
            // Clamps to the range between MinAngle and MaxAngle in either order; e.g. Min 0, Max
            // −1.57: 2 gives 0 and −3 gives −1.57. Changing the limits later does not re-clamp a
            // stored angle.
            set { m_angle = Math.Max(Math.Min(MinAngle, MaxAngle), Math.Min(Math.Max(MinAngle, MaxAngle), value)); }
        }

        public override Matrix4D GetMatrix()
        {
            return TransformableObject3DPart.BuildRotation(Origin, Axis, Angle);
        }
    }
}
