using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>
    /// A construction apertures can be cut into (wall, mural, roof bevel, dormer). Its local y axis crosses it (the
    /// front side looks to +y) and Thickness is the depth of its openings.
    /// </summary>
    public interface IAperturable
    {
        Matrix4D GlobalMatrix { get; }

        double Thickness { get; }
    }
}
