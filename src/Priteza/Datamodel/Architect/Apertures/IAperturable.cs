/*
 * Supplies the global placement and thickness that an aperture reads from its owner.
 */
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures
{
    public interface IAperturable
    {
        Matrix4D GlobalMatrix { get; }

        double Thickness { get; }
    }
}
