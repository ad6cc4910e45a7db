/*
 * A Mural whose width is copied from a wall's length at creation and which keeps a reference to
 * that wall.
 */
using System;

namespace Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public class RoofCornerMural : Mural
    {
        public RoofCornerMural(Wall wall, double thickness, double height) : base(wall.Length, thickness, height)
        {
            Wall = wall;
        }

        public Wall Wall { get; set; }
    }
}
