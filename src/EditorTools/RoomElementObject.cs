/*
 * Wraps a room element as a preview object. It builds the element's geometry, bakes in the inverse
 * of the element's global connector and then sets the element's global matrix as the transform.
 * Its materials are made more transparent and stop casting shadows. Rotate and Flip change the
 * geometry in place and move it back so its bounding box corner is at the origin. Both clear the
 * cached bounding box and log each step in RotateFlipSteps, merging consecutive rotations about
 * one axis and cancelling a repeated flip. Snap points from the sanitary type manager take
 * priority for location and insertion points.
 */
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Details.Controls.Nodes.DataModel;
using Priteza.Datamodel.Architect.WallGeometries;
using Priteza.Datamodel.Materials;
using Priteza.RealTime3DExporter.Helpers;
using Priteza.Framework;
using Priteza.Framework.Sanitary;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.Wrapper3D;

namespace EditorTools
{
    internal class RoomElementObject : RoomObjectBase
    {
        protected readonly RoomElement roomElement;

        protected Object3D geometry;

        public override Object3D Geometry
        {
            get { return geometry; }
        }

        public override bool IsWallMounted
        {
            // Only the BottomCenter and CenterBottom location types count as wall-mounted.
            get { return roomElement.UserLocationType == RoomElement.UserLocationTypes.BottomCenter || roomElement.UserLocationType == RoomElement.UserLocationTypes.CenterBottom; }
        }

        public override double Width
        {
            get { return roomElement.Width; }
        }

        public override double Height
        {
            get { return roomElement.Height; }
        }

        public override double Thickness
        {
            get { return roomElement.Thickness; }
        }

        public override RoomElement.UserLocationTypes UserLocationType
        {
            get { return roomElement.UserLocationType; }
            set { roomElement.SetUserLocationType(value); }
        }

        /// <summary>
        /// Builds no geometry and copies no connector; geometry stays null here, and Geometry,
        /// Rotate and Flip use the field as it stands.
        /// </summary>
        public RoomElementObject(RoomElement element, bool withoutGeometry) : base(element)
        {
            roomElement = element;
        }

        public RoomElementObject(RoomElement element) : base(element)
        {
            roomElement = element;
            geometry = Object3DBuilder.Instance.Build(roomElement);
            // Without a global connector the identity is compiled in, leaving the geometry as
            // built.
            var inverseTransform = (ITransform3D)roomElement.GlobalConnector?.InversedMatrix ?? IdentityTransform.Instance;
            // The inverse is compiled into the geometry before the global matrix is assigned as
            // its live transform, so the two are not combined into one compiled matrix.
            geometry.CompileTransform(inverseTransform);
            geometry.Transform = roomElement.GlobalMatrix;
            foreach (var materialObject in Util.GetMaterialObjects(geometry))
            {
                materialObject.Material.Transparency *= 0.5f;
                materialObject.Material.Reflectivity *= 0.5f;
                materialObject.Material.CastShadows = false;
            }
            if (roomElement.Connector != null) Connector = roomElement.Connector.Copy();
            // Seeds the rotation totals with the room object's existing rotation about each axis,
            // so later Rotate calls add to them.
            var roomObject = OriginalObject as RoomObject;
            if (roomObject != null)
            {
                RotateAngleX += roomObject.GetRotateAngle(Priteza.Geom3D.Vector3D.OrtX);
                RotateAngleY += roomObject.GetRotateAngle(Priteza.Geom3D.Vector3D.OrtY);
                RotateAngleZ += roomObject.GetRotateAngle(Priteza.Geom3D.Vector3D.OrtZ);
            }
        }

        public override void Rotate(Priteza.Geom3D.Vector3D axis, double angle)
        {
            geometry.Rotate(axis, angle);
            // The axis is matched by equality with the unit axes. A rotation about any other axis
            // updates no total but is still recorded as a step.
            if (axis == Priteza.Geom3D.Vector3D.OrtX) RotateAngleX += angle;
            else if (axis == Priteza.Geom3D.Vector3D.OrtY) RotateAngleY += angle;
            else if (axis == Priteza.Geom3D.Vector3D.OrtZ) RotateAngleZ += angle;
            if (RotateFlipSteps == null) RotateFlipSteps = new List<RotateFlipStep>();
            // Merges with the previous step only when it is a rotation about the same axis. For
            // example, Z 30 followed by Z 60 leaves a single Z 90 step, while X, Z, X keeps three
            // steps.
            if (RotateFlipSteps.Count > 0 && RotateFlipSteps[RotateFlipSteps.Count - 1].Vector == axis &&
                RotateFlipSteps[RotateFlipSteps.Count - 1].StepType == RotateFlipStepType.Rotate)
            {
                angle = RotateFlipSteps[RotateFlipSteps.Count - 1].Angle + angle;
                RotateFlipSteps.Remove(RotateFlipSteps[RotateFlipSteps.Count - 1]);
            }
            RotateFlipSteps.Add(new RotateFlipStep(RotateFlipStepType.Rotate, axis, angle));
            var bounds = geometry.CalculateBoundingBox();
            // Re-anchors the rotated geometry. For example, bounds with a minimum of (-50, 10, 0)
            // give a translation of (50, -10, 0), which puts the box corner at the origin.
            geometry.Transform = Priteza.Geom3D.Matrix4D.BuildTranslation(-bounds.MinX, -bounds.MinY, -bounds.MinZ);
            geometry.CompileTransform();
            // Clearing the cache makes the next BoundingBox read rebuild it, since the geometry
            // changed while the transform matrix may not have.
            boundingBox = null;
        }

        public override void Flip(Priteza.Geom3D.Vector3D axis)
        {
            geometry.Flip(axis);
            var bounds = geometry.CalculateBoundingBox();
            geometry.Transform = Priteza.Geom3D.Matrix4D.BuildTranslation(-bounds.MinX, -bounds.MinY, -bounds.MinZ);
            geometry.CompileTransform();
            boundingBox = null;
            if ( RotateFlipSteps == null )   RotateFlipSteps = new List<RotateFlipStep>();
            // Two flips on the same axis in a row cancel: the second removes the first step
            // instead of adding one.
            if (RotateFlipSteps.Count > 0 && RotateFlipSteps[RotateFlipSteps.Count - 1].Vector == axis &&
                RotateFlipSteps[RotateFlipSteps.Count - 1].StepType == RotateFlipStepType.Flip)
            {
                RotateFlipSteps.Remove(RotateFlipSteps[RotateFlipSteps.Count - 1]);
            }
            else
            {
                RotateFlipSteps.Add(new RotateFlipStep(RotateFlipStepType.Flip, axis, 0));
            }
        }

        public override double ConnectorHeight
        {
            get { return (Connector?.Location.Z ?? 0) + Height; }
        }

        public override double GetDefaultMountingHeight()
        {
            return roomElement.GetDefaultMountingHeight();
        }

        public override Point2D GetUserLocationPoint(RoomElement.UserLocationTypes locationType)
        {
            // The snap point is looked up with a null second argument; a non-RoomObject element is
            // passed as null. When the result is not NaN, its X is used with Y 0, whatever
            // locationType asks for.
            var snapPoint = SanitaryObjectTypeManager.Instance.GetSnapPoint(roomElement as RoomObject, null);
            if (!snapPoint.IsNaN()) return new Point2D(snapPoint.X, 0);
            return roomElement.GetUserLocationPoint(locationType);
        }

        public override Point2D GetInsertionPoint()
        {
            var snapPoint = SanitaryObjectTypeManager.Instance.GetSnapPoint(roomElement as RoomObject, null);
            if (!snapPoint.IsNaN()) return new Point2D(snapPoint.X, 0);
            return base.GetInsertionPoint();
        }
    }
}
