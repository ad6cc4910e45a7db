using System.IO;

namespace Priteza.Framework.Document
{
    /// <summary>
    /// The files of a saved project: the project file, its thumbnail and its Data folder, all inside the
    /// project folder and named after the project.
    /// </summary>
    public class ProjectRecord
    {
        public const string ProjectFileExtension = ".prz";

        public ProjectRecord(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string ProjectFolder { get; set; }

        public string DataFolder
        {
            get { return Path.Combine(ProjectFolder, "Data"); }
        }

        public string ThumbnailFilename
        {
            get { return Path.Combine(ProjectFolder, Name + ".png"); }
        }

        public string ProjectFileName
        {
            get
            {
                string documentFile = Get.Document?.FileName;
                if (!string.IsNullOrEmpty(documentFile)
                    && string.Equals(Path.GetDirectoryName(Path.GetFullPath(documentFile)), Path.GetFullPath(ProjectFolder)))
                    return documentFile;
                return Path.Combine(ProjectFolder, Name + ProjectFileExtension);
            }
        }
    }
}
