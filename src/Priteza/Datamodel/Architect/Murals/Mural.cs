/*
 * A box-shaped construction with five plane faces: back, front, two ends and top, with no bottom.
 * Each face is kept as a rectangle the size of its side. Changing width, height or thickness
 * re-lays all faces through UpdateFaces. The material setters replace every region on each surface
 * with one region that fills it. The connection methods pass the opposite-connection state to
 * ConstructionConnections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public abstract class Mural : Construction, IAperturable
    {
        /// <summary>
        /// The faces are fixed once built; only their plane origins and areas change afterwards.
        /// </summary>
        private readonly ConstructionFace backFace;
        private readonly ConstructionFace frontFace;
        private readonly ConstructionFace leftFace;
        private readonly ConstructionFace rightFace;
        private readonly ConstructionFace topFace;

        /// <summary>
        /// Filled by HideOppositeConnections and consumed by RestoreOppositeConnections. It is
        /// excluded from serialization, so a serialized copy starts without it.
        /// </summary>
        [NonSerialized]
        private Dictionary<MainRegion, List<Region>> hiddenConnections;

        protected Mural(double width, double thickness, double height)
        {
            // Sizes are written through base so no face update runs before the faces exist; a
            // single UpdateFaces call follows once all five are built.
            base.Width = width;
            base.Thickness = thickness;
            base.Height = height;
            // For each face, the first axis is its 2D X and the second its 2D Y. Back runs along
            // +X and front along -X, so the two face opposite ways.
            backFace = AddFace(NewFace(Vector3D.OrtX, Vector3D.OrtZ));
            frontFace = AddFace(NewFace(-Vector3D.OrtX, Vector3D.OrtZ));
            leftFace = AddFace(NewFace(-Vector3D.OrtY, Vector3D.OrtZ));
            rightFace = AddFace(NewFace(Vector3D.OrtY, Vector3D.OrtZ));
            // Top uses X and Y as its axes, so its area spans width by thickness.
            topFace = AddFace(NewFace(Vector3D.OrtX, Vector3D.OrtY));
            UpdateFaces();
        }

        public override double Width
        {
            get { return base.Width; }
            // Every size change re-lays all five faces, so their areas keep matching the box.
            set
            {
                base.Width = value;
                UpdateFaces();
            }
        }

        public override double Height
        {
            get { return base.Height; }
            set
            {
                base.Height = value;
                UpdateFaces();
            }
        }

        public override double Thickness
        {
            get { return base.Thickness; }
            set
            {
                base.Thickness = value;
                UpdateFaces();
            }
        }

        public bool Disable3DTilesForMurals { get; set; }

        public void SetUsedMaterial(RegionMaterial material)
        {
            foreach (Surface surface in AllSurfaces)
            {
                // The filling region replaces whatever regions the surface held; the same happens
                // for the tiling overload.
                SetOnlyRegion(surface, new TexturedRegion(material) { FillsParent = true });
            }
        }

        public void SetUsedMaterial(TilingSchema tilingSchema)
        {
            foreach (Surface surface in AllSurfaces)
            {
                SetOnlyRegion(surface, new TiledRegion(tilingSchema) { FillsParent = true });
            }
        }

        /// <summary>
        /// Collects the constructions that own slave regions of any face's main region, without
        /// duplicates or this mural. Null surfaces and regions with no surface or construction are
        /// skipped.
        /// </summary>
        public List<Construction> GetSlaveConstructions()
        {
            return AllSurfaces
                .Where(s => s != null)
                .SelectMany(s => s.MainRegion.Slaves)
                .Select(r => r.Surface?.Construction)
                .Where(c => c != null && c != this)
                .Distinct()
                .ToList();
        }

        public void HideOppositeConnections()
        {
            ConstructionConnections.Hide(this, ref hiddenConnections);
        }

        public void RestoreOppositeConnections()
        {
            ConstructionConnections.Restore(ref hiddenConnections);
        }

        /// <summary>
        /// Runs before DeepClone serializes. The base detaches the connector support, then the
        /// connection helper adds its own undo steps to restore.
        /// </summary>
        protected internal override void DetachSupports(List<Action> restore)
        {
            base.DetachSupports(restore);
            ConstructionConnections.DetachForCopy(this, restore);
        }

        protected void UpdateFaces()
        {
            // topFace is assigned last in the constructor, so null here means the faces are not
            // all built yet.
            if (topFace == null)
            {
                return;
            }
            double w = Width, t = Thickness, h = Height;
            // Each origin is the corner from which the face's axes sweep its side: front starts at
            // (w, t) and runs along -X, left starts at (0, t) along -Y, and right starts at (w, 0)
            // along +Y.
            SetFace(backFace, new Point3D(0, 0, 0), w, h);
            SetFace(frontFace, new Point3D(w, t, 0), w, h);
            SetFace(leftFace, new Point3D(0, t, 0), t, h);
            SetFace(rightFace, new Point3D(w, 0, 0), t, h);
            // For example, with w 1000, t 100 and h 1200, back and front are 1000×1200, the ends
            // are 100×1200 and the top is 1000×100 at height 1200.
            SetFace(topFace, new Point3D(0, 0, h), w, t);
        }

        private ConstructionFace NewFace(Vector3D ortX, Vector3D ortY)
        {
            return new ConstructionFace(this, new PlaneSurface(new Plane(Point3D.Zero, ortX, ortY), SurfaceType.MuralSide));
        }

        private static void SetFace(ConstructionFace face, Point3D origin, double sizeX, double sizeY)
        {
            PlaneSurface surface = (PlaneSurface)face.Surface;
            // Keeps the face's axes and moves only its origin.
            surface.LocalPlane = new Plane(origin, surface.LocalPlane.OrtX, surface.LocalPlane.OrtY);
            // Negative sizes clamp to zero, giving an empty rectangle instead of an inverted one.
            Area area = new Area(0, 0, Math.Max(sizeX, 0), Math.Max(sizeY, 0));
            // Both main-region areas get the same rectangle, the second as a clone.
            surface.MainRegion.SetAreas(area, area.Clone());
        }

        private static void SetOnlyRegion(Surface surface, Region region)
        {
            if (surface == null)
            {
                return;
            }
            // ToList copies the region list, so removing regions does not alter the collection
            // being looped over.
            foreach (Region old in surface.MainRegion.Regions.ToList())
            {
                surface.MainRegion.RemoveRegion(old);
            }
            surface.MainRegion.AddRegion(region);
        }
    }
}
