/*
 * A hollow whose shape is a free-form outline; its width and height come from the outline's
 * bounds.
 */
using System;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Architect.Apertures
{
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
            // A clone is returned on each call, and any forced shape from SetForcedParams is
            // ignored.
            get { return outline.Clone(); }
        }
    }
}
