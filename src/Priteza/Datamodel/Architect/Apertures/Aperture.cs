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
    /// <summary>
    /// An opening in its Owner (a wall, a mural ...): Width along the owner from Distance, Height from MountingHeight,
    /// through the owner's thickness (Depth). Its own coordinates: x along the width, y across the owner from the
    /// back side (0) to the front side (Depth), z up. FrontHalf and BackHalf are the reveals on both sides.
    /// </summary>
    [Serializable]
    public abstract class Aperture : RoomElement
    {
        private IAperturable owner;
        private double? depth;
        private double mountingHeight;
        private Plane forcedPlane;
        private Area forcedShape;

        protected Aperture(ApertureTypes type, double width, double height, bool onesided)
        {
            Type = type;
            base.Width = width;
            base.Height = height;
            base.Thickness = 70;
            Elements = new List<ApertureElement>();
            FrontHalf = new HalfAperture(this, true);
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

        /// <summary>Where the aperture starts along its owner (from the owner's origin).</summary>
        public double Distance { get; set; }

        /// <summary>The height of the aperture's bottom (the sill) in its owner.</summary>
        public override double MountingHeight
        {
            get { return mountingHeight; }
            set { mountingHeight = value; }
        }

        /// <summary>How deep the opening goes: the owner's thickness unless set.</summary>
        public double Depth
        {
            get { return depth ?? owner?.Thickness ?? Thickness; }
            set
            {
                depth = value;
                UpdateHalves();
            }
        }

        /// <summary>The aperture's static model (frame ...) in its own coordinates; built by ConstructGeometry.</summary>
        public Object3D Object3D { get; protected set; }

        /// <summary>The parts the model is built of.</summary>
        public List<ApertureElement> Elements { get; private set; }

        /// <summary>A corner window: it goes round the owner's left (right) end.</summary>
        public bool EnabledLeftCorner { get; set; }

        public bool EnabledRightCorner { get; set; }

        public HalfAperture FrontHalf { get; private set; }

        public HalfAperture BackHalf { get; private set; }

        /// <summary>The aperture opens one side of its owner only (a niche).</summary>
        public bool IsOnesided
        {
            get { return FrontHalf == null || BackHalf == null; }
        }

        /// <summary>The outline of the opening in its base plane (x along the width, y up).</summary>
        public virtual Area Shape
        {
            get { return forcedShape ?? new Area(0, 0, Width, Height); }
        }

        /// <summary>The plane the shape lies on (on the back side of the owner), in the level's coordinates.</summary>
        public Plane BasePlane
        {
            get
            {
                if (forcedPlane != null)
                {
                    return forcedPlane.Clone();
                }
                Matrix4D m = GlobalMatrix;
                return new Plane(m.Transform(Point3D.Zero), m.Transform(Vector3D.OrtX), m.Transform(Vector3D.OrtZ), true);
            }
        }

        /// <summary>The owner's face on the back side (null without an owner).</summary>
        public ConstructionFace BackAperturableFace
        {
            get { return FindOwnerFace(false); }
        }

        /// <summary>The connector of the front (else the back) reveal: where the aperture sits on its owner's face.</summary>
        public override AbstractConnector Connector
        {
            get { return FrontHalf?.Connector ?? BackHalf?.Connector; }
        }

        /// <summary>From the aperture's coordinates to its owner's.</summary>
        public Matrix4D LocalMatrix
        {
            get { return Matrix4D.BuildTranslation(Distance, -Depth / 2, MountingHeight); }
        }

        /// <summary>On the forced plane when there is one, else in the owner.</summary>
        public override Matrix4D GlobalMatrix
        {
            get
            {
                if (forcedPlane != null)
                {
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

        public void SetOwner(IAperturable newOwner)
        {
            owner = newOwner;
            Parent = newOwner as AbstractChild;
            UpdateHalves();
        }

        /// <summary>Makes the aperture lie on <paramref name="plane"/> with <paramref name="shape"/> (nulls: back to its owner).</summary>
        public void SetForcedParams(Plane plane, Area shape)
        {
            forcedPlane = plane;
            forcedShape = shape;
        }

        public bool IsCornerAperture()
        {
            return EnabledLeftCorner || EnabledRightCorner;
        }

        /// <summary>The aperture lies flat (in a floor, a ceiling or a roof face).</summary>
        public bool IsHorizontal()
        {
            return Math.Abs(GlobalMatrix.Transform(Vector3D.OrtY).Z) > 0.9;
        }

        /// <summary>Builds the model (Object3D and the movable parts) for the current size.</summary>
        public virtual void ConstructGeometry()
        {
            Object3D = new Object3DGroup();
            UpdateHalves();
        }

        /// <summary>The opening's box in the owner's coordinates moved by <paramref name="afterMatrix"/>.</summary>
        public BoundingBox CalculateBoundingBox(Matrix4D afterMatrix)
        {
            return new BoundingBox(Width, Depth, Height).Transform(LocalMatrix * (afterMatrix ?? new Matrix4D()));
        }

        public override BoundingBox GetBoundingBox()
        {
            return new BoundingBox(Width, Depth, Height).Transform(GlobalMatrix);
        }

        /// <summary>A copy that belongs to no owner yet.</summary>
        public Aperture Copy()
        {
            Aperture copy = (Aperture)DeepClone();
            copy.SetOwner(null);
            return copy;
        }

        /// <summary>The owner's face that the front (back) side of the aperture opens.</summary>
        public ConstructionFace FindOwnerFace(bool front)
        {
            Construction construction = owner as Construction;
            if (construction == null)
            {
                return null;
            }
            Vector3D side = owner.GlobalMatrix.Transform(Vector3D.OrtY) * (front ? 1 : -1);
            ConstructionFace best = null;
            double bestDot = 0.5;
            foreach (ConstructionFace face in construction.AllFaces)
            {
                if (face.Surface == null)
                {
                    continue;
                }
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
            owner = null;
            restore.Add(() => owner = saved);
            foreach (HalfAperture half in new[] { FrontHalf, BackHalf })
            {
                if (half != null)
                {
                    ConstructionConnections.DetachForCopy(half, restore);
                }
            }
        }

        protected internal override void CopySupportsFrom(RoomElement original)
        {
            base.CopySupportsFrom(original);
            owner = (original as Aperture)?.owner;
            Parent = owner as AbstractChild;
        }

        /// <summary>A box-shaped piece of the model.</summary>
        protected static MaterialObejct3D BuildBox(Material material, double x0, double y0, double z0, double x1, double y1, double z1)
        {
            BoundingBox box = new BoundingBox(Math.Min(x0, x1), Math.Min(y0, y1), Math.Min(z0, z1), Math.Max(x0, x1), Math.Max(y0, y1), Math.Max(z0, z1));
            return new MaterialObejct3D(material, GeometryBuilder.BuildBox(box, true, false));
        }

        protected static Material FrameMaterial()
        {
            return new Material(Color.WhiteSmoke);
        }
    }
}
