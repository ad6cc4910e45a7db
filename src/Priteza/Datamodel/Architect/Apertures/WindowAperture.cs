/*
 * WindowAperture is a window at mounting height 900. The inner-frame flag chooses between a leaf
 * inset by the full frame width with a right-angle limit and a leaf inset by half the frame width
 * with angle 0.
 */
using System;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public class WindowAperture : StandardAperture
    {
        public WindowAperture(double width, double height) : base(ApertureTypes.Window, width, height)
        {
            OpeningType = OpeningType.Window;
            MountingHeight = 900;
            InnerFrameEnable = true;
        }

        public bool InnerFrameEnable { get; set; }

        protected override void BuildMovableParts()
        {
            double f = FrameWidth;
            if (InnerFrameEnable)
            {
                AddLeaf(f, Width - f, f, Height - f, f, true, Math.PI / 2);
            }
            else
            {
                // For example, with a frame width of 60 and width 1000 this leaf spans 30 to 970,
                // against 60 to 940 when the inner frame is enabled.
                AddLeaf(f / 2, Width - f / 2, f / 2, Height - f / 2, f / 2, true, 0);
            }
        }
    }
}
