using System;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Apertures
{
    /// <summary>A niche of any outline (the outline lies in the aperture's x-z plane; Width and Height are its bounds).</summary>
    [Serializable]
    public class FreeHollow : Hollow
    {
        private Area outline;

        public FreeHollow(Area outline, double depth) : base(outline.GetBounds().Width, outline.GetBounds().Height, depth)
        {
            this.outline = outline;
        }

        public override Area Shape
        {
            get { return outline.Clone(); }
        }
    }
}
