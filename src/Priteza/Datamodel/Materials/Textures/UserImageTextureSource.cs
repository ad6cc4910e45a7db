/*
 * A texture read from an image file path. FileName is the path itself, each GetStream call opens
 * the file afresh for reading, and the export name is the last path segment.
 */
using System;
using System.IO;

namespace Priteza.Datamodel.Materials.Textures
{
    [Serializable]
    public class UserImageTextureSource : TextureSource
    {
        private readonly string path;

        public UserImageTextureSource(string path)
        {
            this.path = path;
        }

        public override string FileName
        {
            get { return path; }
        }

        public override Stream GetStream()
        {
            return File.OpenRead(path);
        }

        public override string GetPreferredExportFilename()
        {
            return Path.GetFileName(path);
        }
    }
}
