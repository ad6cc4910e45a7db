using Priteza.Geom3D;

namespace ApertureTools
{
    /// <summary>The state of a turn being dragged: the centre it turns round and the mouse angle it started at.</summary>
    public class TransformLightObjectPlacementState
    {
        public bool IsActive { get; set; }

        public Point3D Center { get; set; }

        /// <summary>The angle (degrees) of the mouse round the centre, on the screen, when the turn started.</summary>
        public double StartAngle { get; set; }

        /// <summary>The turn (degrees) the object had when the turn started.</summary>
        public double StartRotation { get; set; }
    }
}
