/*
 * Single-precision point with public fields, the form the triangulator reads face points in; it
 * prints like Point3D.
 */
using System;

namespace Priteza.Geom3D
{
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
