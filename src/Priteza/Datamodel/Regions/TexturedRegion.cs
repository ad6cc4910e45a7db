/*
 * A visible region built with a given material, plus a lazily created, shared default material
 * whose diffuse map is a small plain image file in a temp folder.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class TexturedRegion : VisibleRegion
    {
        private static Material defaultMaterial;

        public TexturedRegion(Material material)
        {
            Material = material;
        }

        public static Material GetDefaultMaterial()
        {
            // Rebuilt when none exists yet or when its texture file no longer exists, so a deleted
            // texture file is written again.
            if (defaultMaterial == null || !File.Exists(defaultMaterial.TextureFileName))
            {
                string folder = Path.Combine(Path.GetTempPath(), "Priteza");
                string file = Path.Combine(folder, "default_texture.png");
                // The 16x16 WhiteSmoke PNG is written only when absent; an existing file is reused
                // as it is.
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(folder);
                    using (Bitmap bitmap = new Bitmap(16, 16))
                    {
                        using (Graphics g = Graphics.FromImage(bitmap))
                        {
                            g.Clear(Color.WhiteSmoke);
                        }
                        bitmap.Save(file, ImageFormat.Png);
                    }
                }
                defaultMaterial = new RegionMaterial { Name = "Default", Color = Color.WhiteSmoke, DiffuseMap = new UserImageTextureSource(file) };
            }
            return defaultMaterial;
        }
    }
}
