/*
 * Places the aperture being inserted on the face under the mouse. The view ray is cut with the
 * face plane, and the opening's rectangle in face coordinates is set from the hit, snapped to the
 * face tiles and clamped. A side-face connector is built from that rectangle, and the preview
 * aperture's distance and mounting height are updated in its owner's coordinates.
 * UpdateApertureParams then shows those two values, rounded, on the toolbar.
 */
using System;
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Framework;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace ApertureTools
{
    internal sealed partial class ApertureInsertTool
    {
        /// <summary>
        /// Tolerance passed to the face tile's Snap for the opening's edges.
        /// </summary>
        private const double TileSnapDistance = 25;

        public ApertureInsertTool(ToolManager2 manager) : base(manager)
        {
        }

        private AbstractConnector FindConnector(out Point2D point, out ConstructionFace face)
        {
            face = m_face;
            point = Point2D.NaN;
            if (face?.Surface == null || m_previewAperture == null || m_aperture == null)
                return null;
            Surface surface = face.Surface;
            Point3D origin;
            Vector3D ray = GetViewRay(MouseX, MouseY, out origin);
            Plane plane = surface.GetPlaneAt(Point2D.Zero);
            // Dot product of ray and plane normal. Near zero, the ray runs parallel to the face
            // and has no hit.
            double along = ray * plane.Normal;
            if (origin.IsNaN() || Math.Abs(along) < 1e-9)
                return null;
            // Ray parameter of the hit. Zero or less puts the plane at or behind the eye, which
            // also gives no connector.
            double t = (new Vector3D(origin, plane.Origin) * plane.Normal) / along;
            if (t <= 0)
                return null;
            Point3D hit = origin + ray * t;
            double width = m_aperture.Width, height = m_aperture.Height;
            Point2D mouse = surface.Project(hit);
            bool door = m_aperture.OpeningType == OpeningType.Door || m_aperture.OpeningType == OpeningType.DoubleDoor;
            // The left edge sits half a width left of the mouse, e.g. mouse X 1000 and width 800
            // give 600.
            double x = mouse.X - width / 2;
            // Doors keep the height of GetPosition projected on the face. Other openings are
            // centred on the mouse vertically, passed through ClampMountingHeight and kept at or
            // above 0.
            double y = door ? surface.Project(GetPosition()).Y : Math.Max(0, ClampMountingHeight(mouse.Y - height / 2));
            double snapped = m_faceTile.Snap(x, true, TileSnapDistance);
            // Snaps the left edge first. Only if that does not move does it snap the right edge
            // and shift back by the width.
            x = snapped != x ? snapped : m_faceTile.Snap(x + width, true, TileSnapDistance) - width;
            point = m_faceContour.Clamp(new Point2D(x, y), width, height);
            var connector = new SideFaceConnector(face);
            Matrix4D frame = GetFrame(connector).Inverse;
            Point3D left = surface.TransformTo3D(point), right = surface.TransformTo3D(new Point2D(point.X + width, point.Y));
            Point3D a = frame.Transform(left), b = frame.Transform(right);
            // The smaller local X of the two edges is used, so the location is the left edge
            // whichever way the frame's X runs; Y is 0.
            connector.Location = new Point3D(Math.Min(a.X, b.X), 0, a.Z);
            IAperturable owner = PrevApertureOwner ?? face.Construction as IAperturable;
            if (owner != null)
            {
                Matrix4D ownerInverse = owner.GlobalMatrix.Inverse;
                Point3D ownerLeft = ownerInverse.Transform(left), ownerRight = ownerInverse.Transform(right);
                // Distance and height are measured in the owner's local coordinates, falling back
                // to the face's construction when there is no previous owner.
                m_previewAperture.Distance = Math.Min(ownerLeft.X, ownerRight.X);
                m_previewAperture.MountingHeight = ownerLeft.Z;
            }
            return connector;
        }

        private void UpdateApertureParams()
        {
            if (m_previewAperture == null)
                return;
            var bar = Get.UIManager.StandardToolBar3D;
            bar.ShowLocateParamsPanel(false, true, true);
            bar.LocateDistance = Math.Round(m_previewAperture.Distance);
            bar.LocateHeight = Math.Round(m_previewAperture.MountingHeight);
            bar.UpdateToolBar();
        }
    }
}
