using System;

namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>The mural that fills the corner between a wall and its roof bevel.</summary>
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
