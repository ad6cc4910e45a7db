/*
 * Describes one project by its name and folder, and derives the data folder, thumbnail and project
 * file paths from ProjectFolder. ProjectFolder must be set before those getters are read.
 */
using System.IO;

namespace Priteza.Framework.Document
{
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
                // The open document's file is returned when it sits directly in ProjectFolder,
                // comparing full paths case-sensitively. Otherwise the default path is built, so
                // Name "Kitchen" gives "Kitchen.prz" in that folder.
                string documentFile = Get.Document?.FileName;
                if (!string.IsNullOrEmpty(documentFile)
                    && string.Equals(Path.GetDirectoryName(Path.GetFullPath(documentFile)), Path.GetFullPath(ProjectFolder)))
                    return documentFile;
                return Path.Combine(ProjectFolder, Name + ProjectFileExtension);
            }
        }
    }
}
