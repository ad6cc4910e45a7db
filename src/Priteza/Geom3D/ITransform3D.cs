namespace Priteza.Geom3D
{
    /// <summary>Anything that can give its transformation as a matrix.</summary>
    public interface ITransform3D
    {
        Matrix4D BuildMatrix();
    }
}
