/*
 * Anything that yields a Matrix4D. A Matrix4D returns a copy of itself, and IdentityTransform
 * returns a fresh identity.
 */
namespace Priteza.Geom3D
{
    public interface ITransform3D
    {
        Matrix4D BuildMatrix();
    }
}
