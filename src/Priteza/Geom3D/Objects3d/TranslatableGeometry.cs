using System;
using Priteza.Datamodel.Common;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class TranslatableGeometry : TransformableGeometry
    {
        private double m_shift;

        public TranslatableGeometry(AbstractChild parent, Object3D geometry, Vector3D direction, double maxShift)
            : base(parent, geometry)
        {
            Direction = direction;
            MaxShift = maxShift;
        }

        public Vector3D Direction { get; set; }

        public double MaxShift { get; set; }

        public double Shift
        {
            get { return m_shift; }
            set { m_shift = Math.Max(Math.Min(0, MaxShift), Math.Min(Math.Max(0, MaxShift), value)); }
        }

        public override Matrix4D GetMatrix()
        {
            Vector3D direction = Direction;
            direction.Normalize();
            return Matrix4D.BuildTranslation(direction.X * Shift, direction.Y * Shift, direction.Z * Shift);
        }
    }
}
