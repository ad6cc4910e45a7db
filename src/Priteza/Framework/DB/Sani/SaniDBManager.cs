using System;
using System.Collections.Generic;
using System.IO;

namespace Priteza.Framework.DB.Sani
{
    /// <summary>The manufacturers' sanitary databases, by id; each lies in a folder of the program's data.</summary>
    public class SaniDBManager
    {
        private readonly Dictionary<string, ManufacturerDBManager> m_managers = new Dictionary<string, ManufacturerDBManager>(StringComparer.OrdinalIgnoreCase);

        public static SaniDBManager Instance { get; } = new SaniDBManager();

        /// <summary>The database of one manufacturer; the user's own one (<see cref="SaniDBInfo.CUSTOM_DATABASE_ID"/>) is writable.</summary>
        public ManufacturerDBManager GetManufacturerDBManager(string id)
        {
            ManufacturerDBManager manager;
            if (!m_managers.TryGetValue(id, out manager))
            {
                bool custom = string.Equals(id, SaniDBInfo.CUSTOM_DATABASE_ID, StringComparison.OrdinalIgnoreCase);
                string folder = Path.Combine(Get.PritezaSettings.PritezaDataPath, "SaniDB", id);
                manager = new ManufacturerDBManager(new SaniDBInfo(id, folder, custom));
                m_managers[id] = manager;
            }
            return manager;
        }

        public class ManufacturerDBManager
        {
            public ManufacturerDBManager(SaniDBInfo info)
            {
                DBInfo = info;
            }

            public SaniDBInfo DBInfo { get; }
        }
    }
}
