/*
 * Defines a pickable, draggable handle point drawn as a small box and a camera-facing circle.
 * MoveTo moves the handle and shifts the linked points registered in ConnectedPoints along their
 * directions by the same offset. Rebuild then redraws both primitives at the current Location with
 * the highlight colour.
 */
using System.Collections.Generic;
using System.Drawing;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Gui;
using Priteza.Geom3D.Objects3d;

namespace DistanceDimensions
{
    public class TransformationPoint : ItemBase
    {
        GeometryPrimitive boxPrimitive = new GeometryPrimitive();
        private ColoredCircle3DPrimitive Circle { get; set; }
        private readonly CustomGuiElement guiElement = new CustomGuiElement("TransformationPoint::m_guiElement");
        /// <summary>
        /// Each key is a direction and its list holds the points that MoveTo shifts by this
        /// handle's movement along that direction.
        /// </summary>
        public Dictionary<Vector3D, List<TransformationPoint>> ConnectedPoints = new Dictionary<Vector3D, List<TransformationPoint>>();

        public TransformationPoint(Point3D location, Thresholds pointType)
        {
            Location = location;
            PointTypes = pointType;
            // The circle is built once here and reused by every Rebuild; only its radius, centre,
            // colour and owner are reset there.
            Circle = new ColoredCircle3DPrimitive();
            Circle.IsPickable = true;
            Circle.AssociatedObject = this;
            Circle.IsEnabled = true;


            Circle.IsVisibleBehindObjectsInSpace = true;
            Circle.NumberSegments = 100;
            Circle.IsCameraFaced = true;
            Circle.AssociatedObject = this;
        }

        public override GuiElement VisualElement => guiElement;
        public Point3D Location { get; set; }
        public Thresholds PointTypes { get; set; }
        public bool HightLight { get; set; }
        public bool Top { get; set; }

        /// <summary>
        /// Linked points are shifted before Location changes, because each offset is measured from
        /// the old Location.
        /// </summary>
        public void MoveTo(Point3D location3)
        {
            foreach (var item in ConnectedPoints)
            {
                var v = item.Key;
                // An OrtZ key is handled in the YZ plane, so only the Z part of the move reaches
                // those points; any other key is projected in the XY plane.
                if (v == Vector3D.OrtZ)
                {
                    var p = new Line2D(new Point2D(Location.Y, Location.Z), new Vector2D(v.Y, v.Z));
                    var proj = p.GetProjection(new Point2D(location3.Y, location3.Z));
                    var loc = new Point3D(Location.X, proj.X, proj.Y);
                    var val = new Vector3D(Location, loc);
                    foreach (var item1 in item.Value)
                    {
                        var ssss = item1.Location + val;
                        item1.Location = ssss;
                    }
                }
                else
                {
                    // For example, with Location (0,0,0), key OrtX and target (5,3,2), the
                    // projection is (5,0), so the offset is (5,0,0) and each linked point moves 5
                    // along X.
                    var p = new Line2D(Location.ToPointXY(),
                    new Vector2D(v.X, v.Y));
                    var proj = p.GetProjection(location3.ToPointXY());
                    var loc = new Point3D(proj.X, proj.Y, Location.Z);
                    var val = new Vector3D(Location, loc);
                    foreach (var item1 in item.Value)
                    {
                        var ssss = item1.Location + val;
                        item1.Location = ssss;
                    }
                }
            }

            // A Top handle only takes the target's Z, while any other handle takes the target's X
            // and Y and keeps its own Z.
            if (Top) Location = new Point3D(Location.X, Location.Y, location3.Z);
            else Location = new Point3D(location3.X, location3.Y, Location.Z);
        }

        public override void Rebuild()
        {
            VisualElement.RemoveAllPrimitives();

            var boundingBox = new BoundingBox(30, 30, 30);
            // The 30-unit cube is moved by -15 on each axis so it is centred on the origin before
            // the transform below puts it at Location.
            boundingBox.Translate(new Point3D(-15, -15, -15));
            boxPrimitive.Geometry = GeometryBuilder.BuildBox(boundingBox, true, false);
            // A highlighted handle is drawn in yellow and any other handle in blue-violet, so set
            // HightLight before calling Rebuild.
            if (HightLight) boxPrimitive.Color = Color.Yellow;
            else boxPrimitive.Color = Color.BlueViolet;

            boxPrimitive.Transform = Matrix4D.BuildTranslation(Location.X, Location.Y, Location.Z);
            boxPrimitive.IsVisibleBehindObjectsInSpace = true;
            boxPrimitive.AssociatedObject = this;
            boxPrimitive.IsPickable = true;

            // The circle has a radius of 21, a little larger than the cube's half-width of 15, and
            // is centred on the same point.
            Circle.Radius = 21;
            Circle.Center = Location;
            Circle.Color = Color.Blue;
            Circle.AssociatedObject = this;

            VisualElement.AddPrimitive(boxPrimitive);
            VisualElement.AddPrimitive(Circle);
        }
    }
}
