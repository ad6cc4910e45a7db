using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures.Util
{
    /// <summary>Loads the models of door and window handles (paths relative to the handles folder).</summary>
    public interface I3DObjectsLoader
    {
        Object3D LoadDoorHandle(string relativePath);

        Object3D LoadWindowHandle(string relativePath);
    }
}
