/*
 * The two modes selected by the 3D toolbar's Move and Rotate buttons.
 */
namespace Priteza.Framework.UI
{
    public enum ToolBarTransformationModes
    {
        Move,
        Rotate
    }
}
