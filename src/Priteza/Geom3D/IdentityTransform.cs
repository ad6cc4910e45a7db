using System;

namespace Priteza.Geom3D
{
    /// <summary>
    /// A shared identity transform behind a private constructor. BuildMatrix returns a new identity
    /// Matrix4D on each call, so callers may change the result freely.
    /// </summary>
    [Serializable]
    public sealed class IdentityTransform : ITransform3D
    {
        public static readonly IdentityTransform Instance = new IdentityTransform();

        private IdentityTransform()
        {
        }

        public Matrix4D BuildMatrix()
        {
            return new Matrix4D();
        }
    }
}
