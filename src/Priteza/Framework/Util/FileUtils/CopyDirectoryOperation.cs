/*
 * Copies a folder tree into a target folder, recreating every subfolder, including empty ones. At
 * each level it copies the files first, then descends into subfolders depth-first. Whether
 * existing target files are replaced or kept depends on the chosen behavior.
 */
using System.IO;

namespace Priteza.Framework.Util.FileUtils
{
    public class CopyDirectoryOperation
    {
        private readonly string m_source;
        private readonly string m_target;
        private readonly ExistingFilesBehavior m_behavior;

        public CopyDirectoryOperation(string source, string target, ExistingFilesBehavior behavior)
        {
            m_source = source;
            m_target = target;
            m_behavior = behavior;
        }

        public void Run()
        {
            Copy(new DirectoryInfo(m_source), m_target);
        }

        private void Copy(DirectoryInfo source, string target)
        {
            // Succeeds when the folder already exists, so copying into an existing tree merges
            // into it.
            Directory.CreateDirectory(target);
            foreach (FileInfo file in source.GetFiles())
            {
                string targetFile = Path.Combine(target, file.Name);
                // With Skip, an existing target file is kept; with Overwrite, the copy replaces
                // it.
                if (m_behavior == ExistingFilesBehavior.Overwrite || !File.Exists(targetFile))
                    file.CopyTo(targetFile, true);
            }
            foreach (DirectoryInfo folder in source.GetDirectories())
                Copy(folder, Path.Combine(target, folder.Name));
        }
    }
}
