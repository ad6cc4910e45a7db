/*
 * Lists the kinds of aperture the constructor can build.
 */
namespace Priteza.Datamodel.Architect.Apertures
{
    public enum ApertureTypes
    {
        Window,
        Door,
        SingleDoor,
        DoubleDoor,
        GarageDoor,
        WindowHole
    }
}
