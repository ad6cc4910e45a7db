/*
 * Loads door and window handle models as Object3D from relative paths.
 */
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Util
{
    public interface I3DObjectsLoader
    {
        Object3D LoadDoorHandle(string relativePath);

        Object3D LoadWindowHandle(string relativePath);
    }
}
