/*
 * Tags that identify which part of an aperture an element represents.
 */
namespace Priteza.Datamodel.Architect.Apertures.Elements
{
    public enum ElementType
    {
        DoorFrame,
        WindowFrame,
        Leaf,
        Glass,
    }
}
