/*
 * Resolves a material's diffuse texture to a file on disk. It prefers the material's own existing
 * file, and otherwise extracts the map into a "Textures" folder under the temp path.
 */
using System.IO;
using Priteza.Datamodel.Materials;

namespace Priteza.Framework.Document
{
    public static class TextureImageManager
    {
        public static string GetTextureFileName(Material material)
        {
            // A null material, or one without a diffuse map, has no texture file, so null is
            // returned.
            if (material?.DiffuseMap == null)
                return null;
            string fileName = material.TextureFileName;
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
                return fileName;
            string folder = Path.Combine(Get.PritezaSettings.TempPath, "Textures");
            Directory.CreateDirectory(folder);
            string target = Path.Combine(folder, Path.GetFileName(material.DiffuseMap.GetPreferredExportFilename()));
            // An extracted file that already exists is reused without being rewritten, so repeated
            // calls extract only once.
            if (!File.Exists(target))
            {
                using (Stream source = material.DiffuseMap.GetStream())
                using (Stream output = File.Create(target))
                    source.CopyTo(output);
            }
            return target;
        }
    }
}
