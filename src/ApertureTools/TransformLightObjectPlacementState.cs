using Priteza.Geom3D;

namespace ApertureTools
{
    public class TransformLightObjectPlacementState
    {
        public bool IsActive { get; set; }

        public Point3D Center { get; set; }

        // The angle (degrees) of the mouse round the centre, on the screen, when the turn started.
        public double StartAngle { get; set; }

        // The turn (degrees) the object had when the turn started.
        public double StartRotation { get; set; }
    }
}
