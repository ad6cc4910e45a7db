/*
 * Deletes a folder tree and does nothing when the folder is missing. Failures are rethrown or
 * swallowed depending on the flag given at construction.
 */
using System;
using System.IO;

namespace Priteza.Framework.Util.FileUtils
{
    public class DeleteDirectoryOperation
    {
        private readonly string m_path;
        private readonly bool m_throwOnError;

        public DeleteDirectoryOperation(string path, bool throwOnError)
        {
            m_path = path;
            m_throwOnError = throwOnError;
        }

        public void Run()
        {
            // When errors are swallowed, a failure partway through leaves whatever was not yet
            // deleted in place.
            try
            {
                if (!Directory.Exists(m_path))
                    return;
                foreach (string file in Directory.GetFiles(m_path, "*", SearchOption.AllDirectories))
                    File.SetAttributes(file, FileAttributes.Normal);
                Directory.Delete(m_path, true);
            }
            catch (Exception) when (!m_throwOnError)
            {
            }
        }
    }
}
