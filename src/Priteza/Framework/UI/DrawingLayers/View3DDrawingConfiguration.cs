/*
 * Holds one process-wide static choice of 3D tile layers, starting with the border layer.
 */
namespace Priteza.Framework.UI.DrawingLayers
{
    public static class View3DDrawingConfiguration
    {
        public static DrawingLayer3DTypes TileDrawing3DLayers { get; set; } = DrawingLayer3DTypes.TileBorderAroundSurfacesThatDoNotBelongToCommonGroup;
    }
}
