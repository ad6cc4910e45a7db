/*
 * Aperture is the shared base for openings such as windows, doors, holes and hollows that sit in
 * an owning element. It holds the opening's size, its distance along the owner, its mounting
 * height and its depth, plus a front half and, for two-sided openings, a back half. Each half is a
 * small construction that carries the reveal faces. Any change to width, height, depth or owner
 * calls UpdateHalves, so the half faces follow the aperture. Placement is a local translation
 * combined with the owner's global matrix, unless SetForcedParams has supplied a plane, which then
 * takes precedence. Copying and detaching keep the owner link in step with Parent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect.Apertures.Elements;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Materials;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public abstract class Aperture : RoomElement
    {
        /// <summary>
        /// Owning element, used for placement and as the default source of depth; SetOwner and
        /// CopySupportsFrom keep Parent equal to it whenever it is an AbstractChild.
        /// </summary>
        private IAperturable owner;
        /// <summary>
        /// Null means no explicit depth, so Depth falls back to the owner's thickness and then to
        /// the aperture's own Thickness.
        /// </summary>
        private double? depth;
        private double mountingHeight;
        /// <summary>
        /// Once set by SetForcedParams, a non-null plane replaces the owner-based placement in
        /// BasePlane and GlobalMatrix.
        /// </summary>
        private Plane forcedPlane;
        private Area forcedShape;

        protected Aperture(ApertureTypes type, double width, double height, bool onesided)
        {
            Type = type;
            base.Width = width;
            base.Height = height;
            // Thickness is set before the halves are built because their constructor reads Depth.
            // With no depth and no owner, Depth falls back to this 70, which gives each half a
            // thickness of 35.
            base.Thickness = 70;
            Elements = new List<ApertureElement>();
            FrontHalf = new HalfAperture(this, true);
            // A one-sided opening leaves BackHalf null, and that is what makes IsOnesided true.
            if (!onesided)
            {
                BackHalf = new HalfAperture(this, false);
            }
            Object3D = new Object3DGroup();
        }

        public ApertureTypes Type { get; set; }

        public OpeningType OpeningType { get; set; }

        public IAperturable Owner
        {
            get { return owner; }
        }

        public override double Width
        {
            get { return base.Width; }
            set
            {
                base.Width = value;
                // The setter refreshes the halves so that the jamb, sill and lintel faces match
                // the new size.
                UpdateHalves();
            }
        }

        public override double Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
                UpdateHalves();
            }
        }

        public double Distance { get; set; }

        public override double MountingHeight
        {
            get { return mountingHeight; }
            set { mountingHeight = value; }
        }

        public double Depth
        {
            // For example, with no explicit depth inside a 250-thick owner, Depth is 250 and each
            // half reports 125.
            get { return depth ?? owner?.Thickness ?? Thickness; }
            set
            {
                depth = value;
                UpdateHalves();
            }
        }

        public Object3D Object3D { get; protected set; }

        public List<ApertureElement> Elements { get; private set; }

        public bool EnabledLeftCorner { get; set; }

        public bool EnabledRightCorner { get; set; }

        public HalfAperture FrontHalf { get; private set; }

        public HalfAperture BackHalf { get; private set; }

        public bool IsOnesided
        {
            // FrontHalf is assigned in the constructor, so in practice this reflects whether
            // BackHalf exists.
            get { return FrontHalf == null || BackHalf == null; }
        }

        public virtual Area Shape
        {
            // The default is a fresh rectangle from (0,0) to (Width,Height).
            get { return forcedShape ?? new Area(0, 0, Width, Height); }
        }

        public Plane BasePlane
        {
            get
            {
                if (forcedPlane != null)
                {
                    // A clone is returned so that callers cannot move the stored forced plane.
                    return forcedPlane.Clone();
                }
                Matrix4D m = GlobalMatrix;
                // The plane is built from the global matrix: its origin and the images of the
                // local X and Z axes.
                return new Plane(m.Transform(Point3D.Zero), m.Transform(Vector3D.OrtX), m.Transform(Vector3D.OrtZ), true);
            }
        }

        public ConstructionFace BackAperturableFace
        {
            get { return FindOwnerFace(false); }
        }

        public override AbstractConnector Connector
        {
            get { return FrontHalf?.Connector ?? BackHalf?.Connector; }
        }

        public Matrix4D LocalMatrix
        {
            // The aperture is shifted back by half its depth. For example, Depth 250 with Distance
            // 1200 and MountingHeight 900 gives the translation (1200, -125, 900).
            get { return Matrix4D.BuildTranslation(Distance, -Depth / 2, MountingHeight); }
        }

        public override Matrix4D GlobalMatrix
        {
            get
            {
                if (forcedPlane != null)
                {
                    // Maps the plane's X to local X, the negated normal to local Y (depth) and the
                    // plane's Y to local Z. The origin goes into the translation row, so Distance,
                    // MountingHeight and the owner are ignored here.
                    Vector3D x = forcedPlane.OrtX, y = -forcedPlane.Normal, z = forcedPlane.OrtY;
                    Matrix4D m = new Matrix4D(x.X, x.Y, x.Z, y.X, y.Y, y.Z, z.X, z.Y, z.Z);
                    m[3, 0] = forcedPlane.Origin.X;
                    m[3, 1] = forcedPlane.Origin.Y;
                    m[3, 2] = forcedPlane.Origin.Z;
                    return m;
                }
                return owner != null ? LocalMatrix * owner.GlobalMatrix : LocalMatrix;
            }
        }

        /// <summary>
        /// Parent becomes null when the new owner is not an AbstractChild. The halves are refreshed
        /// because Depth may now come from the new owner's thickness.
        /// </summary>
        public void SetOwner(IAperturable newOwner)
        {
            owner = newOwner;
            Parent = newOwner as AbstractChild;
            UpdateHalves();
        }

        /// <summary>
        /// Plane and shape are stored independently, and a null for either restores its default.
        /// The halves are not refreshed here.
        /// </summary>
        public void SetForcedParams(Plane plane, Area shape)
        {
            forcedPlane = plane;
            forcedShape = shape;
        }

        public bool IsCornerAperture()
        {
            return EnabledLeftCorner || EnabledRightCorner;
        }

        public bool IsHorizontal()
        {
            // Tests whether the depth axis, once in world space, is mostly vertical; for a unit
            // result this means within about 26 degrees of straight up or down.
            return Math.Abs(GlobalMatrix.Transform(Vector3D.OrtY).Z) > 0.9;
        }

        public virtual void ConstructGeometry()
        {
            // The base version resets the geometry to an empty group and refreshes the halves.
            Object3D = new Object3DGroup();
            UpdateHalves();
        }

        public BoundingBox CalculateBoundingBox(Matrix4D afterMatrix)
        {
            // A null afterMatrix is replaced by a default-constructed Matrix4D, and the owner's
            // matrix is not applied.
            return new BoundingBox(Width, Depth, Height).Transform(LocalMatrix * (afterMatrix ?? new Matrix4D()));
        }

        public override BoundingBox GetBoundingBox()
        {
            return new BoundingBox(Width, Depth, Height).Transform(GlobalMatrix);
        }

        public Aperture Copy()
        {
            Aperture copy = (Aperture)DeepClone();
            // Clearing the owner on the clone also clears its Parent and makes its Depth fall back
            // to its own thickness unless a depth was set explicitly.
            copy.SetOwner(null);
            return copy;
        }

        public ConstructionFace FindOwnerFace(bool front)
        {
            // Returns null unless the owner is a Construction.
            Construction construction = owner as Construction;
            if (construction == null)
            {
                return null;
            }
            // The owner's depth direction is taken in world space and reversed for the back side.
            Vector3D side = owner.GlobalMatrix.Transform(Vector3D.OrtY) * (front ? 1 : -1);
            ConstructionFace best = null;
            // Faces whose normal gives a dot product of 0.5 or less are never chosen, so null is
            // returned when no face points clearly toward this side. Otherwise the face with the
            // largest dot product wins.
            double bestDot = 0.5;
            foreach (ConstructionFace face in construction.AllFaces)
            {
                if (face.Surface == null)
                {
                    continue;
                }
                // Each face's normal is sampled only at its 2D origin.
                double dot = face.Surface.GetNormalAt(Point2D.Zero) * side;
                if (dot > bestDot)
                {
                    best = face;
                    bestDot = dot;
                }
            }
            return best;
        }

        public override IEnumerable<AbstractChild> GetChildren()
        {
            if (FrontHalf != null)
            {
                yield return FrontHalf;
            }
            if (BackHalf != null)
            {
                yield return BackHalf;
            }
        }

        protected void UpdateHalves()
        {
            FrontHalf?.UpdateFaces();
            BackHalf?.UpdateFaces();
        }

        protected internal override void DetachSupports(List<Action> restore)
        {
            base.DetachSupports(restore);
            IAperturable saved = owner;
            // The owner link is cut, and the queued action puts the saved owner back later.
            owner = null;
            restore.Add(() => owner = saved);
            foreach (HalfAperture half in new[] { FrontHalf, BackHalf })
            {
                if (half != null)
                {
                    // Each existing half is detached through the same restore list, so a single
                    // replay undoes everything.
                    ConstructionConnections.DetachForCopy(half, restore);
                }
            }
        }

        protected internal override void CopySupportsFrom(RoomElement original)
        {
            base.CopySupportsFrom(original);
            // The copy shares the original's owner, or gets none if the original is not an
            // Aperture. The halves are not refreshed here.
            owner = (original as Aperture)?.owner;
            Parent = owner as AbstractChild;
        }

        protected static MaterialObejct3D BuildBox(Material material, double x0, double y0, double z0, double x1, double y1, double z1)
        {
            // Corners may be passed in any order. For example, (10,0,0) and (0,5,5) give a box
            // spanning 0..10, 0..5 and 0..5.
            BoundingBox box = new BoundingBox(Math.Min(x0, x1), Math.Min(y0, y1), Math.Min(z0, z1), Math.Max(x0, x1), Math.Max(y0, y1), Math.Max(z0, z1));
            return new MaterialObejct3D(material, GeometryBuilder.BuildBox(box, true, false));
        }

        protected static Material FrameMaterial()
        {
            // A new WhiteSmoke material is created on each call.
            return new Material(Color.WhiteSmoke);
        }
    }
}
