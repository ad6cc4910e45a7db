/*
 * HalfAperture is one side of an aperture's reveal, modelled as a construction with four plane
 * faces: left jamb, right jamb, sill and lintel. Width, height, mounting height, group and
 * visibility are read from the aperture, and thickness is half its depth. UpdateFaces resizes and
 * places the faces whenever the aperture changes. The connector is rebuilt on every access from
 * the owner face on this half's side. Opposite connections can be hidden and restored as a pair
 * through a dictionary that is kept out of serialization.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Regions;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.Apertures
{
    [Serializable]
    public class HalfAperture : Construction
    {
        private readonly ConstructionFace leftJamb;
        private readonly ConstructionFace rightJamb;
        private readonly ConstructionFace sill;
        private readonly ConstructionFace lintel;

        [NonSerialized]
        private Dictionary<MainRegion, List<Region>> hiddenConnections;

        public HalfAperture(Aperture aperture, bool front)
        {
            Aperture = aperture;
            Parent = aperture;
            IsFront = front;
            // The planes given here are replaced by the UpdateFaces call at the end of the
            // constructor.
            leftJamb = AddFace(new ConstructionFace(this, new PlaneSurface(new Plane(Point3D.Zero, Vector3D.OrtY, Vector3D.OrtZ), SurfaceType.ApertureSide)));
            rightJamb = AddFace(new ConstructionFace(this, new PlaneSurface(new Plane(Point3D.Zero, -Vector3D.OrtY, Vector3D.OrtZ), SurfaceType.ApertureSide)));
            sill = AddFace(new ConstructionFace(this, new PlaneSurface(new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtY), SurfaceType.ApertureSide)));
            lintel = AddFace(new ConstructionFace(this, new PlaneSurface(new Plane(Point3D.Zero, Vector3D.OrtX, -Vector3D.OrtY), SurfaceType.ApertureSide)));
            UpdateFaces();
        }

        public Aperture Aperture { get; private set; }

        public bool IsFront { get; private set; }

        public override double Width
        {
            get { return Aperture.Width; }
        }

        public override double Height
        {
            get { return Aperture.Height; }
        }

        public override double Thickness
        {
            get { return Aperture.Depth / 2; }
        }

        public override double MountingHeight
        {
            get { return Aperture.MountingHeight; }
        }

        public override GroupObject Group
        {
            get { return Aperture.Group; }
        }

        public override bool Visible
        {
            // A half is visible only while both it and its aperture are visible.
            get { return base.Visible && Aperture.Visible; }
            set { base.Visible = value; }
        }

        public override AbstractConnector Connector
        {
            get { return BuildConnector(); }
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
        /// Front and back halves get identical local faces; only IsFront differs, and it is used by
        /// the connector. For example, width 1000, height 1200 and depth 250 give d = 125: jambs
        /// 125×1200, with the left at y = −125 and the right at x = 1000; the sill at y = −125 and
        /// the lintel at z = 1200, each 1000×125.
        /// </summary>
        public void UpdateFaces()
        {
            double w = Aperture.Width, h = Aperture.Height, d = Aperture.Depth / 2;
            SetFace(leftJamb, new Plane(new Point3D(0, -d, 0), Vector3D.OrtY, Vector3D.OrtZ), d, h);
            SetFace(rightJamb, new Plane(new Point3D(w, 0, 0), -Vector3D.OrtY, Vector3D.OrtZ), d, h);
            SetFace(sill, new Plane(new Point3D(0, -d, 0), Vector3D.OrtX, Vector3D.OrtY), w, d);
            SetFace(lintel, new Plane(new Point3D(0, 0, h), Vector3D.OrtX, -Vector3D.OrtY), w, d);
        }

        private static void SetFace(ConstructionFace face, Plane plane, double sizeX, double sizeY)
        {
            ((PlaneSurface)face.Surface).LocalPlane = plane;
            // Negative sizes are clamped to zero, which produces an empty area rather than an
            // inverted one.
            Area area = new Area(0, 0, Math.Max(sizeX, 0), Math.Max(sizeY, 0));
            // Two separate area instances are passed rather than the same object twice.
            face.Surface.MainRegion.SetAreas(area, area.Clone());
        }

        private AbstractConnector BuildConnector()
        {
            // Returns null when the owner is not a Construction or when no owner face points
            // toward this side.
            ConstructionFace face = Aperture.FindOwnerFace(IsFront);
            if (face == null)
            {
                return null;
            }
            SideFaceConnector connector = new SideFaceConnector(face);
            Matrix4D placement = Aperture.GlobalMatrix;
            // The front half measures along the aperture's far depth edge (y = Depth) and the back
            // half along y = 0, both at the bottom of the opening.
            double y = IsFront ? Aperture.Depth : 0;
            Point3D start = placement.Transform(new Point3D(0, y, 0));
            Point3D end = placement.Transform(new Point3D(Aperture.Width, y, 0));
            Matrix4D frame = connector.BaseMatrix;
            if (connector.Parent != null)
            {
                frame = frame * connector.Parent.GlobalMatrix;
            }
            // Chooses whichever end of the width lies first along the connector's world X axis, so
            // if the face runs against the aperture's width direction the end point is used.
            Point3D origin = frame.Transform(Vector3D.OrtX) * (end - start) >= 0 ? start : end;
            // The chosen world point is converted into the connector's own frame.
            connector.Location = frame.Inverse.Transform(origin);
            return connector;
        }
    }
}
