/*
 * Maps a tile to its material's texture file; a null tile or null material yields null.
 */
using Priteza.Datamodel.Tiles;

namespace Priteza.Framework.Document
{
    public static class TileImageManager
    {
        public static string GetTileFileName(Tile tile)
        {
            return TextureImageManager.GetTextureFileName(tile?.Material);
        }
    }
}
