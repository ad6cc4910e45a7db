/*
 * Hands out one ManufacturerDBManager per database id, created on the first request and cached for
 * later ones.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Priteza.Framework.DB.Sani
{
    public class SaniDBManager
    {
        /// <summary>
        /// Keys ignore case, so "custom" and "Custom" share one manager.
        /// </summary>
        private readonly Dictionary<string, ManufacturerDBManager> m_managers = new Dictionary<string, ManufacturerDBManager>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Process-wide instance, so its cache lives as long as the process.
        /// </summary>
        public static SaniDBManager Instance { get; } = new SaniDBManager();

        public ManufacturerDBManager GetManufacturerDBManager(string id)
        {
            ManufacturerDBManager manager;
            if (!m_managers.TryGetValue(id, out manager))
            {
                bool custom = string.Equals(id, SaniDBInfo.CUSTOM_DATABASE_ID, StringComparison.OrdinalIgnoreCase);
                // The folder is the data path's SaniDB subfolder named by the id, and only the
                // Custom id is writable.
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
