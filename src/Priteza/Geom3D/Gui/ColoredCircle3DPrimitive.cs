/*
 * A GUI primitive that describes a circle by centre, normal, radius and segment count. The
 * constructor defaults Normal to Z and NumberSegments to 32.
 */
namespace Priteza.Geom3D.Gui
{
    public class ColoredCircle3DPrimitive : GuiPrimitive
    {
        public ColoredCircle3DPrimitive()
        {
            Normal = Vector3D.OrtZ;
            NumberSegments = 32;
        }

        public Point3D Center { get; set; }

        public Vector3D Normal { get; set; }

        public float Radius { get; set; }

        public int NumberSegments { get; set; }

        public bool IsCameraFaced { get; set; }
    }
}
