namespace Priteza.Framework.UI.DrawingLayers
{
    /// <summary>Which optional layers the 3D view draws.</summary>
    public static class View3DDrawingConfiguration
    {
        public static DrawingLayer3DTypes TileDrawing3DLayers { get; set; } = DrawingLayer3DTypes.TileBorderAroundSurfacesThatDoNotBelongToCommonGroup;
    }
}
