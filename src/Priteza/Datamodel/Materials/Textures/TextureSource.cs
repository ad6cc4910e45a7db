/*
 * Abstract texture origin: subclasses supply a readable stream and an export file name, and
 * FileName stays null unless a subclass backs it with a file.
 */
using System;
using System.IO;

namespace Priteza.Datamodel.Materials.Textures
{
    [Serializable]
    public abstract class TextureSource
    {
        public virtual string FileName
        {
            get { return null; }
        }

        public abstract Stream GetStream();

        public abstract string GetPreferredExportFilename();
    }
}
