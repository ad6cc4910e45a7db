using System;

namespace Priteza.Geom3D
{
    /// <summary>A single-precision point of a mesh.</summary>
    [Serializable]
    public struct Point3DF
    {
        public float X;
        public float Y;
        public float Z;

        public Point3DF(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public override string ToString()
        {
            return FormattableString.Invariant($"({X}; {Y}; {Z})");
        }
    }
}
