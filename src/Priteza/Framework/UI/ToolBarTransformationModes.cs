namespace Priteza.Framework.UI
{
    /// <summary>The transformation the 3D toolbar applies to a picked object.</summary>
    public enum ToolBarTransformationModes
    {
        Move,
        Rotate
    }
}
