/*
 * Flags enumeration of 3D drawing layers, with one bit defined.
 */
using System;

namespace Priteza.Framework.UI.DrawingLayers
{
    [Flags]
    public enum DrawingLayer3DTypes
    {
        TileBorderAroundSurfacesThatDoNotBelongToCommonGroup = 1
    }
}
