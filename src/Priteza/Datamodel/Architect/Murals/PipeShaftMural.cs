using System;

namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>A shaft boxing in pipes, usually from floor to ceiling in a corner.</summary>
    [Serializable]
    public class PipeShaftMural : Mural
    {
        public PipeShaftMural(double width, double thickness, double height) : base(width, thickness, height)
        {
        }
    }
}
