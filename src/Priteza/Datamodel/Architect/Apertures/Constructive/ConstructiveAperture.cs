/*
 * ConstructiveAperture is a standard aperture tied to a file name. Its opening type and leaf
 * layout come from its aperture type. Door types get one leaf, or two for a double door, and every
 * other type gets a single window leaf inset on all sides.
 */
using System;

namespace Priteza.Datamodel.Architect.Apertures.Constructive
{
    [Serializable]
    public class ConstructiveAperture : StandardAperture
    {
        public ConstructiveAperture(ApertureTypes type, string fileName, double width, double height) : base(type, width, height)
        {
            FileName = fileName;
            // DoubleDoor maps to OpeningType.DoubleDoor, the other door types including GarageDoor
            // map to Door, and anything else maps to Window.
            OpeningType = IsDoor ? (type == ApertureTypes.DoubleDoor ? OpeningType.DoubleDoor : OpeningType.Door) : OpeningType.Window;
        }

        public string FileName { get; private set; }

        private bool IsDoor
        {
            get { return Type == ApertureTypes.Door || Type == ApertureTypes.SingleDoor || Type == ApertureTypes.DoubleDoor || Type == ApertureTypes.GarageDoor; }
        }

        protected override void BuildMovableParts()
        {
            double f = FrameWidth, w = Width;
            if (!IsDoor)
            {
                // Window leaf inset by the frame width on every side, for example spanning f to
                // 1000−f across a 1000-wide opening.
                AddLeaf(f, w - f, f, Height - f, f, true, Math.PI / 2);
            }
            else if (OpeningType == OpeningType.DoubleDoor)
            {
                // A double door splits at half the width. For example, with width 1400 the two
                // leaves meet at 700, and the second leaf passes w−f instead of f.
                AddLeaf(f, w / 2, 0, Height - f, f, false, Math.PI / 2);
                AddLeaf(w / 2, w - f, 0, Height - f, w - f, false, Math.PI / 2);
            }
            else
            {
                AddLeaf(f, w - f, 0, Height - f, f, false, Math.PI / 2);
            }
        }
    }
}
