/*
 * A Mural subtype with no extra members; the caller chooses all three sizes.
 */
using System;

namespace Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public class PipeShaftMural : Mural
    {
        public PipeShaftMural(double width, double thickness, double height) : base(width, thickness, height)
        {
        }
    }
}
