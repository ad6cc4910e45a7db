/*
 * A Mural sized from an aperture: its width is the aperture's width at creation, and its height is
 * fixed at 20. It keeps a reference to the aperture.
 */
using System;
using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public class WindowSillMural : Mural
    {
        public WindowSillMural(Aperture aperture, double thickness) : base(aperture.Width, thickness, 20)
        {
            Aperture = aperture;
        }

        public Aperture Aperture { get; set; }
    }
}
