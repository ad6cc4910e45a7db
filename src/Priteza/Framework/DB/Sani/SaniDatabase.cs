/*
 * Reads a sanitary database laid out as a folder whose subfolders are its series, and saves
 * elements into a series as binary-serialized files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Priteza.Datamodel.Architect;

namespace Priteza.Framework.DB.Sani
{
    public class SaniDatabase : ISanitaryDatabase
    {
        private const string DefaultSeries = "My objects";

        private readonly SaniDBInfo m_info;

        public SaniDatabase(SaniDBInfo info)
        {
            m_info = info;
        }

        public IEnumerable<ISanitarySeries> GetSeries(bool writableOnly)
        {
            // A read-only database offers no series when only writable ones are asked for.
            if (writableOnly && !m_info.Writable)
                return Enumerable.Empty<ISanitarySeries>();
            string[] folders = Directory.Exists(m_info.Folder) ? Directory.GetDirectories(m_info.Folder) : new string[0];
            // A writable database with no subfolders still gets the default series; its folder is
            // created only on the first save.
            if (folders.Length == 0 && m_info.Writable)
                folders = new[] { Path.Combine(m_info.Folder, DefaultSeries) };
            return folders.Select(f => (ISanitarySeries)new FolderSeries(f)).ToList();
        }

        private sealed class FolderSeries : ISanitarySeries
        {
            private readonly string m_folder;

            public FolderSeries(string folder)
            {
                m_folder = folder;
            }

            public string Name
            {
                get { return Path.GetFileName(m_folder); }
            }

            public void SaveElement(object item)
            {
                Directory.CreateDirectory(m_folder);
                // The name comes from a RoomElement's Name, or else from ToString, with invalid
                // file name characters removed; duplicates become "Tap 2", "Tap 3" and so on.
                string name = string.Concat(((item as RoomElement)?.Name ?? item.ToString()).Split(Path.GetInvalidFileNameChars()));
                string path = Path.Combine(m_folder, name + ".element");
                for (int i = 2; File.Exists(path); i++)
                    path = Path.Combine(m_folder, name + " " + i + ".element");
                using (FileStream stream = File.Create(path))
                    new BinaryFormatter().Serialize(stream, (item as RoomElement)?.DeepClone() ?? item);
            }
        }
    }
}
