/*
 * Writes a zip archive from a folder, choosing files and subfolders by case-insensitive regular
 * expressions on their names. Collect lazily yields matching paths, and CreateZip streams each one
 * into an entry named relative to the source folder. Folders in which nothing was selected can be
 * added as directory entries.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;

namespace Priteza.Framework.Util.ZipCompression.Zip
{
    public class ZipCompressionHelper
    {
        public bool CreateEmptyDirectories { get; set; }

        public void CreateZip(string zipFileName, string sourceDirectory, bool recurse, string fileFilter, string directoryFilter, bool overwrite)
        {
            // An existing archive is an error unless overwrite is set; in that case File.Create
            // truncates it.
            if (File.Exists(zipFileName) && !overwrite)
                throw new IOException("The file " + zipFileName + " already exists.");
            using (FileStream stream = File.Create(zipFileName))
            using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, false, Encoding.UTF8))
            {
                foreach (string path in Collect(sourceDirectory, recurse, fileFilter, directoryFilter))
                {
                    // Source C:\src and file C:\src\a\b.txt give the entry a/b.txt; backslashes
                    // become forward slashes, which zip entry names use.
                    string name = path.Substring(sourceDirectory.Length).TrimStart('\\', '/').Replace('\\', '/');
                    if (Directory.Exists(path))
                    {
                        // The trailing slash marks the entry as a directory.
                        zip.CreateEntry(name + "/");
                        continue;
                    }
                    using (Stream entry = zip.CreateEntry(name).Open())
                    using (FileStream file = File.OpenRead(path))
                        file.CopyTo(entry);
                }
            }
        }

        private IEnumerable<string> Collect(string folder, bool recurse, string fileFilter, string directoryFilter)
        {
            foreach (string file in Directory.GetFiles(folder))
            {
                // The filter is matched against the file name only; an empty or null filter
                // accepts every name.
                if (Matches(Path.GetFileName(file), fileFilter))
                    yield return file;
            }
            if (recurse)
            {
                foreach (string sub in Directory.GetDirectories(folder))
                {
                    // A folder whose name fails the filter is skipped together with everything
                    // inside it.
                    if (!Matches(Path.GetFileName(sub), directoryFilter))
                        continue;
                    bool hasItems = false;
                    foreach (string item in Collect(sub, true, fileFilter, directoryFilter))
                    {
                        hasItems = true;
                        yield return item;
                    }
                    // A folder counts as empty when nothing inside it passed the filters, even if
                    // it holds files. It is yielded only when CreateEmptyDirectories is set.
                    if (!hasItems && CreateEmptyDirectories)
                        yield return sub;
                }
            }
        }

        private static bool Matches(string name, string filter)
        {
            return string.IsNullOrEmpty(filter) || Regex.IsMatch(name, filter, RegexOptions.IgnoreCase);
        }
    }
}
