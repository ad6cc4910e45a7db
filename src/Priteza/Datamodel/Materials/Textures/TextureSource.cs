using System;
using System.IO;

namespace Priteza.Datamodel.Materials.Textures
{
    /// <summary>Where the picture of a texture comes from.</summary>
    [Serializable]
    public abstract class TextureSource
    {
        /// <summary>The file the picture is in, or null when it lives only in memory.</summary>
        public virtual string FileName
        {
            get { return null; }
        }

        /// <summary>A new stream with the picture's bytes.</summary>
        public abstract Stream GetStream();

        /// <summary>The file name (without folder) under which the picture should be written out.</summary>
        public abstract string GetPreferredExportFilename();
    }
}
