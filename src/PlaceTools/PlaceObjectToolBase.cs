/*
 * Common base for tools that place room objects through a light preview object. It requires a
 * current room and colors the filling box in the place-object scheme. A new connector is accepted
 * only when its location is a number. For room elements, connectors on arc side faces are fitted
 * to the curve, and other connectors have their Z rotation reset. Commit applies and finishes, and
 * finishing clears the keep-current-connector default.
 */
namespace PlaceTools
{
    using System;
    using System.Windows;
    using EditCommands;
    using DistanceDimensions;
    using EditorTools;
    using Priteza.Datamodel.Architect.Connectors;
    using Priteza.Framework;
    using Priteza.Framework.Skin;
    using Priteza.Geom2D.Shapes;
    using Priteza.Geom3D;

    internal abstract class PlaceObjectToolBase<T> : LightObjectTool<T> where T : RoomObjectBase
    {
        protected PlaceObjectToolBase(ToolManager2 curModel) : base(curModel)
        {
        }

        public override bool CanActivate()
        {
            if (Get.CurRoom == null)
            {
                return false;
            }
            return base.CanActivate();
        }

        protected override void OnObjectChanged(FillingBoxDimension box)
        {
            box.FillingBoxColor = ColorSchema.PlaceObjectIn3DSemitransparentColor;
            box.VisibleCornerLinesColor = ColorSchema.PlaceObjectIn3DColor;
            box.InvisibleCornerLinesColor = ColorSchema.PlaceObjectIn3DSemitransparentColor;
        }

        protected override void SetConnector(AbstractConnector connector)
        {
            if (connector != null)
            {
                // Null connectors and connectors with a NaN location are ignored, which leaves the
                // previous connector in place.
                if (!connector.Location.IsNaN())
                {
                    if (this.LightObject.OriginalObject is Priteza.Datamodel.Architect.RoomElement)
                    {
                        SideFaceConnector sideFaceConnector = connector as SideFaceConnector;
                        if (sideFaceConnector != null && sideFaceConnector.Face.Shape is Arc2D)
                        {
                            this.AlignToArcFace(sideFaceConnector);
                        }
                        else
                        {
                            connector.RotationZ = 0.0;
                        }
                    }
                    this.LightObject.Connector = connector;
                    this.OnConnectorSet();
                }
            }
        }

        private void AlignToArcFace(SideFaceConnector connector)
        {
            // Both support flags are saved and switched off while location and rotation are set
            // here. They are restored on every path below.
            bool supportLocation = connector.SupportLocation;
            bool supportRotation = connector.SupportRotation;
            connector.SupportLocation = false;
            connector.SupportRotation = false;
            Priteza.Datamodel.Architect.RoomElement roomElement = (Priteza.Datamodel.Architect.RoomElement)this.LightObject.OriginalObject;
            // The connector's X axis is captured before fitting, so the rotation below is measured
            // from the orientation before the fit.
            Vector3D vector3D = connector.Matrix.Transform(Vector3D.OrtX);
            Point3D location = connector.Location;
            Tuple<Point3D, double> tuple = CurvedFacePlacement.FitToCurvedFace(roomElement.Width, roomElement.Thickness, connector, false);
            if (tuple == null)
            {
                // When no fit is found, the saved location is put back and the rotation is reset.
                connector.Location = location;
                connector.RotationZ = 0.0;
            }
            else
            {
                connector.Location = tuple.Item1;
                Priteza.Geom2D.Vector2D v = new Priteza.Geom2D.Vector2D(vector3D.X, vector3D.Y);
                double angle = v.GetAngle(Priteza.Geom2D.Vector2D.OrtX);
                // The fitted angle minus the current X-axis angle, both in radians, converted to
                // degrees. For example, an Item2 of π/2 and an angle of 0 give 90.
                connector.RotationZ = (tuple.Item2 - angle) * 180.0 / Math.PI;
            }
            connector.SupportLocation = supportLocation;
            connector.SupportRotation = supportRotation;
        }

        protected override void OnFinishTool()
        {
            MountingDefaults.KeepCurrentConnector = false;
        }

        public override void Commit()
        {
            this.ApplyAndFinish();
        }
    }
}
