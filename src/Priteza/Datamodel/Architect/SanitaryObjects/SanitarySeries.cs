/*
 * A serializable record of a series name, a brand and a database string, all set in the
 * constructor and writable afterwards. ToString returns the name.
 */
using System;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    [Serializable]
    public class SanitarySeries
    {
        public SanitarySeries(string name, string brand, string database)
        {
            Name = name;
            Brand = brand;
            Database = database;
        }

        public string Name { get; set; }

        public string Brand { get; set; }

        public string Database { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
