using System;
using System.Drawing;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Architect
{
    /// <summary>The slab that bounds a level below (its floor) or above (its ceiling), at MountingHeight.</summary>
    [Serializable]
    public class LevelBounds : Construction
    {
        public LevelBounds()
        {
            Material = new Material(Color.Gainsboro);
        }

        public Material Material { get; set; }
    }
}
