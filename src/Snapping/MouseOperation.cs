/*
 * The kinds of mouse drag: none, rotating a transform or an object, or tilting.
 */
namespace Snapping
{
    internal enum MouseOperation
    {
        None,
        RotateTransform,
        RotateObject,
        Tilt,
        TiltDefaultPlane
    }
}
