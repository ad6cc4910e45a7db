using System;

namespace Priteza.Framework.UI.DrawingLayers
{
    /// <summary>Optional layers the 3D view draws over the tiling.</summary>
    [Flags]
    public enum DrawingLayer3DTypes
    {
        None = 0,
        TileBorderAroundSurfacesThatDoNotBelongToCommonGroup = 1
    }
}
