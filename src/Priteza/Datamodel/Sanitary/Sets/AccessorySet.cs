using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Sanitary.Sets
{
    /// <summary>A set of accessories (towel rail, soap dish, mirror ...) placed together around sanitary objects.</summary>
    [Serializable]
    public class AccessorySet
    {
        public AccessorySet(string name)
        {
            Name = name;
            Accessories = new List<RoomObject>();
        }

        public string Name { get; set; }

        /// <summary>The accessories, each placed relative to the sanitary object it belongs to.</summary>
        public List<RoomObject> Accessories { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
