/*
 * Ways an aperture can open, used to choose how leaves are built.
 */
namespace Priteza.Datamodel.Architect.Apertures
{
    public enum OpeningType
    {
        None,
        Window,
        Door,
        DoubleDoor,
        UpAndOver
    }
}
