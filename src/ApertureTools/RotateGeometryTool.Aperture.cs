/*
 * Adapts the aperture manipulation tool to rotation: the anchor is the mouse position when asked,
 * sizes come from the part's bounding box, and the part's parent aperture is invalidated.
 */
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Geom2D;

namespace ApertureTools
{
    internal partial class RotateGeometryTool
    {
        protected override Point2D GetAnchorPoint()
        {
            return InputState.MousePosition;
        }

        protected override void GetDimensions(out double x, out double y, out double gap)
        {
            GetPartDimensions(out x, out y, out gap);
        }

        protected override Aperture CreateAperture()
        {
            return Aperture?.Parent as Aperture;
        }
    }
}
