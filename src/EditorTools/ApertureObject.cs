/*
 * Wraps an architectural aperture as a placeable preview object. The constructor builds the
 * aperture's own geometry and gathers clones of its 3D object and any transformable parts into one
 * group. It halves the group's material transparency and reflectivity, and copies a connector from
 * the front half or, failing that, the back half. Holes and FreeHollows stop early, so they keep
 * an empty group and get no connector from the constructor. Windows, constructive apertures and
 * doors with a back face are shifted so that their frame's lower corner sits at the origin.
 * GetTransform then adjusts the connector matrix for roof bevels, dormers and ceilings.
 */
using System;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Apertures.Constructive;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Datamodel.Details.Common;
using Priteza.Datamodel.Materials;
using Priteza.RealTime3DExporter.Helpers;
using Priteza.Framework.Util;
using Priteza.Geom2D;
using Priteza.Geom2D.Lines;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace EditorTools
{
    internal sealed class ApertureObject : RoomObjectBase
    {
        private readonly Aperture aperture;

        private readonly Object3DGroup geometry;

        public override Object3D Geometry
        {
            get { return geometry; }
        }

        public override bool IsWallMounted
        {
            get { return false; }
        }

        public override double Width
        {
            get { return aperture.Width; }
        }

        public override double Height
        {
            get { return aperture.Height; }
        }

        public override double Thickness
        {
            // Apertures with a front half report Thickness; the others fall back to Depth.
            get { return aperture.FrontHalf != null ? aperture.Thickness : aperture.Depth; }
        }

        private RoomElement.UserLocationTypes userLocationType;

        public override RoomElement.UserLocationTypes UserLocationType
        {
            get { return userLocationType; }
            set { userLocationType = value; }
        }

        internal Priteza.Datamodel.Architect.Construction OriginalObjectOwner { get; set; }

        public ApertureObject(Aperture source) : base(source)
        {
            UserLocationType = RoomElement.UserLocationTypes.Bottom;
            aperture = source;
            // Must run before Object3D is read below, so the clone reflects the geometry just
            // built.
            aperture.ConstructGeometry();
            geometry = new Object3DGroup();
            // The early return also skips the connector copy at the end, so Connector is left
            // unset for these types.
            if (aperture is Hole || aperture is FreeHollow) return;
            // A Hollow gets an extra translucent box and then continues, so its own geometry and
            // parts are added as well.
            if (aperture is Hollow) AddHollowGeometry();
            var transformable = aperture as ISupportTransformableParts;
            // The parts are refreshed before their Geometry is cloned in the loop below.
            transformable?.UpdateTransformableParts();
            var apertureGeometry = aperture.Object3D;
            if (apertureGeometry != null) geometry.Children.Add(apertureGeometry.Clone());
            if (transformable != null) foreach (var part in transformable.TransformableParts) geometry.Children.Add(part.Geometry.Clone());
            var isDoorWithBackFace = aperture is DoorAperture && aperture.BackAperturableFace != null;
            if (aperture is WindowAperture || aperture is ConstructiveAperture || isDoorWithBackFace)
            {
                aperture.SetForcedParams(null, null);
                // For a door with a frame element the frame alone is measured; otherwise the whole
                // group is.
                var bounds = GetFrameBoundingBox();
                var matrix = new Priteza.Geom3D.Matrix4D();
                // Only X and Z are shifted. For example, a frame box with MinX -40 and MinZ -20
                // gets a translation of (40, 0, 20), which puts its corner at X 0, Z 0 and leaves
                // Y unchanged.
                matrix.Translate(-bounds.MinX, 0, -bounds.MinZ);
                geometry.Transform = matrix;
                geometry.CompileTransform();
            }
            // Halves both values on every material the group yields; for example, transparency 0.6
            // becomes 0.3 and reflectivity 0.4 becomes 0.2.
            foreach (var materialObject in Util.GetMaterialObjects(geometry))
            {
                materialObject.Material.Transparency *= 0.5f;
                materialObject.Material.Reflectivity *= 0.5f;
            }
            // The front half's connector wins when both halves have one.
            if (aperture.FrontHalf != null && aperture.FrontHalf.Connector != null)
            {
                Connector = aperture.FrontHalf.Connector.Copy();
            }
            else if (aperture.BackHalf != null && aperture.BackHalf.Connector != null) Connector = aperture.BackHalf.Connector.Copy();
        }

        /// <summary>
        /// Returns the bounding box of the first DoorFrame element found in a door. It falls back
        /// to the whole group when the aperture is not a door or has no frame.
        /// </summary>
        private BoundingBox GetFrameBoundingBox()
        {
            var door = aperture as DoorAperture;
            if (door != null)
            {
                DoorFrame frame = null;
                foreach (var element in door.Elements)
                    if (element.ElementType == ElementType.DoorFrame)
                    {
                        frame = element as DoorFrame;
                        break;
                    }
                if (frame != null) return frame.GetSingleGeometry().CalculateBoundingBox();
            }
            return geometry.CalculateBoundingBox();
        }

        /// <summary>
        /// Adds a gray box sized width × height × depth, built on the X–Z plane through the origin
        /// after shifting that plane by -depth/2 + 10. For example, a depth of 300 gives a shift of
        /// -140. The material starts at transparency 0.5; because this runs before the
        /// constructor's halving loop, that loop also applies to the box if GetMaterialObjects
        /// yields it.
        /// </summary>
        private void AddHollowGeometry()
        {
            var depth = aperture.Depth;
            var plane = new Priteza.Geom3D.Plane(Point3D.Zero, Priteza.Geom3D.Vector3D.OrtX, Priteza.Geom3D.Vector3D.OrtZ, true);
            plane.Shift(-depth / 2 + 10);
            var material = new Material(Color.Gray);
            material.Transparency = 0.5f;
            var width = aperture.Width;
            var height = aperture.Height;
            var bottomLeft = new Point2D(0, 0);
            var topLeft = new Point2D(0, height);
            var topRight = new Point2D(width, height);
            var bottomRight = new Point2D(width, 0);
            var faceSet = new IndexedFaceSet();
            GeometryBuilder.AddBarToFaceset(plane, faceSet, bottomLeft, topLeft, topRight, bottomRight, depth, material.TextureSize);
            var hollow = new MaterialObejct3D(material, faceSet);
            geometry.Children.Add(hollow);
        }

        /// <summary>
        /// Picks the placement matrix from the kind of OriginalObjectOwner. Each adjustment is
        /// applied to a clone rather than to Connector.Matrix itself. Any other owner gets the
        /// connector matrix unchanged.
        /// </summary>
        public override ITransform3D GetTransform()
        {
            Priteza.Geom3D.Matrix4D matrix = null;
            var bevel = OriginalObjectOwner as RoofBevel;
            if (bevel != null)
            {
                matrix = Connector.Matrix.Clone();
                // The wall's global angle is in degrees and is converted here, so 90 becomes π/2.
                // The bevel's Angle on the next line is passed as it is.
                matrix.Transform(Priteza.Geom3D.Matrix4D.BuildRotationZ(bevel.Wall.GlobalAngle * Math.PI / 180));
                matrix.Transform(Priteza.Geom3D.Matrix4D.BuildRotationX(bevel.Angle));
            }
            else
            {
                var dormer = OriginalObjectOwner as RoofDormer;
                if (dormer != null)
                {
                    matrix = Connector.Matrix.Clone();
                    // Lifts the clone to the dormer's mid height; for example, a mounting height
                    // of 2000 and a height of 1200 give a rise of 1400.
                    matrix.Translate(0, 0, dormer.GlobalMountingHeight - dormer.Height / 2);
                }
                else if (OriginalObjectOwner is RoomCeil)
                {
                    matrix = Connector.Matrix.Clone();
                    // Turns the clone a quarter turn (π/2) about X for ceiling-mounted apertures.
                    matrix.Transform(Priteza.Geom3D.Matrix4D.BuildRotationX(Math.PI / 2));
                }
            }
            return matrix ?? Connector.Matrix;
        }

        public override double GetDefaultMountingHeight()
        {
            return 0;
        }

        /// <summary>
        /// X runs along the width and Y along the thickness, not the height. For example, with
        /// width 900 and thickness 200, CenterBottom gives (450, 100). Unlisted types return zero.
        /// </summary>
        public override Point2D GetUserLocationPoint(RoomElement.UserLocationTypes locationType)
        {
            switch (locationType)
            {
                case RoomElement.UserLocationTypes.Bottom: return Point2D.Zero;
                case RoomElement.UserLocationTypes.BottomCenter: return new Point2D(aperture.Width / 2, 0);
                case RoomElement.UserLocationTypes.BottomRight: return new Point2D(aperture.Width, 0);
                case RoomElement.UserLocationTypes.CenterBottom: return new Point2D(aperture.Width / 2, aperture.Thickness / 2);
                case RoomElement.UserLocationTypes.TopLeft: return new Point2D(0, aperture.Thickness);
                case RoomElement.UserLocationTypes.TopRight: return new Point2D(aperture.Width, aperture.Thickness);
            }
            return Point2D.Zero;
        }

        public override double ConnectorHeight
        {
            // Without a connector the Z part counts as 0. For example, a connector at Z 800 and a
            // height of 1200 give 2000.
            get { return (Connector?.Location.Z ?? 0) + Height; }
        }
    }
}
