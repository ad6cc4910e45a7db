/*
 * Construction subtype that holds a single Material; every new instance starts with its own
 * Gainsboro-coloured Material.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Architect
{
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
