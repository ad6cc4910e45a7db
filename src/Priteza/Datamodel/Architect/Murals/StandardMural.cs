/*
 * A plain Mural; the parameterless constructor gives width 1000, thickness 100 and height 1200.
 */
using System;

namespace Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public class StandardMural : Mural
    {
        public StandardMural() : base(1000, 100, 1200)
        {
        }

        public StandardMural(double width, double thickness, double height) : base(width, thickness, height)
        {
        }
    }
}
