/*
 * A named, serializable list of room objects that starts empty; ToString returns the name, which
 * may be null.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;

namespace Priteza.Datamodel.Sanitary.Sets
{
    [Serializable]
    public class AccessorySet
    {
        public AccessorySet(string name)
        {
            Name = name;
            Accessories = new List<RoomObject>();
        }

        public string Name { get; set; }

        public List<RoomObject> Accessories { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
