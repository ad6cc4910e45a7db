/*
 * Lists the four view modes; UIManager starts in View3D.
 */
namespace Priteza.Framework.UI
{
    public enum ViewModes
    {
        Normal,
        Plan,
        Elevation,
        View3D
    }
}
