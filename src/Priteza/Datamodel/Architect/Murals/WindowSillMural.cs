using System;
using Priteza.Datamodel.Architect.Apertures;

namespace Priteza.Datamodel.Architect.Murals
{
    /// <summary>The sill board under a window.</summary>
    [Serializable]
    public class WindowSillMural : Mural
    {
        public WindowSillMural(Aperture aperture, double thickness) : base(aperture.Width, thickness, 20)
        {
            Aperture = aperture;
        }

        /// <summary>The window the sill belongs to.</summary>
        public Aperture Aperture { get; set; }
    }
}
