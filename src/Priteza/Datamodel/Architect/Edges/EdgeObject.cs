using System;

namespace Priteza.Datamodel.Architect.Edges
{
    /// <summary>The catalogue data of an edge profile: its name and the width (mm) of one of its legs.</summary>
    [Serializable]
    public class EdgeObject
    {
        public EdgeObject(string name, double eWidth)
        {
            Name = name;
            EWidth = eWidth;
        }

        public string Name { get; set; }

        public double EWidth { get; set; }
    }
}
