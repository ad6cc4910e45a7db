/*
 * Holds a sanitary catalogue filter: name, database and brand strings, a series, the selected
 * sanitary objects, and a database type that only SetDBType can change from outside.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Datamodel.Database
{
    [Serializable]
    public class SanitaryDatabaseFilters
    {
        public string Name { get; set; }

        public string Database { get; set; }

        public string Brand { get; set; }

        public SanitarySeries Series { get; set; }

        public List<ISanitary> SelectedSanitaryObjects { get; set; }

        public DatabaseTypes DatabaseType { get; private set; }

        public void SetDBType(DatabaseTypes type)
        {
            DatabaseType = type;
        }
    }
}
