/*
 * Builds per-document names and folders. The project name comes from the document's file name, and
 * the pictures and video folders are nested in that order under the settings' pictures path.
 */
using System.IO;

namespace Priteza.Framework.Document
{
    public static class DocumentUtils
    {
        public static string ProjectName(global::Priteza.Datamodel.Document.Document document)
        {
            string fileName = document?.FileName;
            // A null document or an empty file name gives "Untitled"; otherwise the extension is
            // dropped, so "Bath.prz" yields "Bath".
            return string.IsNullOrEmpty(fileName) ? "Untitled" : Path.GetFileNameWithoutExtension(fileName);
        }

        public static string PicturesFolder(global::Priteza.Datamodel.Document.Document document)
        {
            return Path.Combine(Get.PritezaSettings.PicturesPath, ProjectName(document));
        }

        public static string VideoFolder(global::Priteza.Datamodel.Document.Document document)
        {
            return Path.Combine(PicturesFolder(document), "Videos");
        }
    }
}
