using Priteza.Datamodel.Tiles;

namespace Priteza.Framework.Document
{
    /// <summary>The image file of a tile: the texture of its material.</summary>
    public static class TileImageManager
    {
        public static string GetTileFileName(Tile tile)
        {
            return TextureImageManager.GetTextureFileName(tile?.Material);
        }
    }
}
