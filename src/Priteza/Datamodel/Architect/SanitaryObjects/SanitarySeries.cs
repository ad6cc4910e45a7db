using System;

namespace Priteza.Datamodel.Architect.SanitaryObjects
{
    /// <summary>A series of a manufacturer's catalogue; Database names the catalogue.</summary>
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
