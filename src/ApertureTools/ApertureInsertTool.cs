/*
 * Runs a rotate-and-place tool for an existing aperture on its construction face. Setup builds a
 * zero-depth deep clone wrapped in an ApertureObject as the moving preview, and places a connector
 * at the aperture's current distance and mounting height. It also detaches the real aperture from
 * its owner and invalidates the construction, so the face is rebuilt without it. The owner kept in
 * PrevApertureOwner is given back either when the tool's update applies the new position or when
 * CommitAperture places the aperture. Deactivate then restores the opposite connections hidden
 * during setup and drops the face state.
 */
using System;

using EditorTools;
using ToolHelpers;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI.Tools;
using Priteza.Framework.UI.Tools.Snaping;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.RoofDormers;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom2D.Shapes.Tools;
using Priteza.Geom3D;

namespace ApertureTools
{
    internal sealed partial class ApertureInsertTool : RotateToolBase<ApertureObject>
    {
        private Tile m_faceTile;
        private Contour m_faceContour;
        private Aperture m_previewAperture;
        private Aperture m_aperture;
        private ConstructionFace m_face;
        private Plane m_basePlane;

        private IAperturable PrevApertureOwner { get; set; }

        public static ApertureTypes ApertureType { get; set; }

        public override bool HandlesDeleteKeyItself
        {
            get { return true; }
        }

        /// <summary>
        /// Throws instead of returning null, so it can only be read between setup and the point
        /// where placement clears m_previewAperture.
        /// </summary>
        private Aperture PreviewAperture
        {
            get
            {
                if (m_previewAperture == null)
                    throw new ArgumentNullException();
                return m_previewAperture;
            }
        }

        protected override Vector3D RotationAxis
        {
            get { return LightObject.Connector.OrtY; }
        }

        public override void Attach()
        {
            base.Attach();
            Get.UIManager.NotifyPlaceTool3DStateChanged(true, true);
            UpdateApertureParams();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            m_faceTile = null;
            m_faceContour = null;
            m_face = null;
            PrevApertureOwner = null;
            // Undoes the HideOppositeConnections call made in setup; it must run before m_aperture
            // is cleared below.
            m_aperture?.BackHalf?.RestoreOppositeConnections();
            Get.UIManager.NotifyPlaceTool3DStateChanged(false, true);
            m_aperture = null;
        }

        public override void CommitAperture()
        {
            base.CommitAperture();
            // Returns early once the preview has been cleared, for example after OnUpdateTool has
            // already placed the aperture.
            if (m_previewAperture == null || m_aperture == null)
                return;

            // The owner detached in setup is restored only if nothing has re-owned the aperture
            // meanwhile.
            if (m_aperture.Owner == null)
                m_aperture.SetOwner(PrevApertureOwner);

            ChangeManager.Invalidate(m_aperture, ChangeAspect.Ownership);
            new PlaceADevice(m_aperture).Invoke(true);
            m_previewAperture = null;
            ChangeManager.Invalidate(m_face.Construction, ChangeAspect.Structure);
            ChangeManager.PerformUpdate();
        }

        public override bool CanPlace()
        {
            Aperture aperture = Get.CurAperture;
            if (aperture == null || aperture.BackAperturableFace == null)
                return false;

            // Placement is refused on curved surfaces, on dormer constructions and for corner
            // apertures, as well as when there is no current aperture or back face.
            bool isCurved = aperture.BackAperturableFace.Surface is CurvedSurface;
            bool isDormer = aperture.BackAperturableFace.Surface.Construction is RoofDormer;
            return !isCurved && !isDormer && !aperture.IsCornerAperture();
        }

        /// <summary>
        /// Copies the current aperture and pins the copy to the XZ plane through the origin with a
        /// cloned shape.
        /// </summary>
        private static Aperture CreatePreviewAperture()
        {
            Aperture aperture = Get.CurAperture.Copy();
            Plane plane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ, true);
            Area shape = aperture.Shape.Clone();
            aperture.SetForcedParams(plane, shape);
            return aperture;
        }

		/// <summary>
		/// Only doors and double doors are re-pinned to the XZ plane with their current shape;
		/// other opening types are left unchanged.
		/// </summary>
		static void SetMinDepth(Aperture aperture)
		{
            if (aperture.OpeningType == OpeningType.Door || aperture.OpeningType == OpeningType.DoubleDoor)
            {
                Area shape = aperture.Shape;

                Plane planeZX = new Plane(new Point3D(0, 0, 0), new Vector3D(1, 0, 0), new Vector3D(0, 0, 1), true);
                aperture.SetForcedParams(planeZX, shape);
            }
		}

		protected override void OnSetupTool()
		{
			Aperture aperture = Get.CurAperture;
			ChangeManager.Invalidate(aperture, ChangeAspect.Structure);
			ChangeManager.PerformUpdate();

			m_aperture = aperture;
			// Hidden here and restored in Deactivate.
			m_aperture.BackHalf.HideOppositeConnections();
			// Captured before anything moves, so GetRotationAxes keeps using the aperture's
			// starting orientation.
			m_basePlane = m_aperture.BasePlane;

			// The preview works on a zero-depth deep clone, so moving it does not alter the real
			// aperture before placement.
			Aperture aperture3D = (Aperture)aperture.DeepClone();
			aperture3D.Depth = 0;
            SetMinDepth(aperture3D);
            LightObject = new ApertureObject(aperture3D);
			LightObject.OriginalObjectOwner = m_aperture.BackAperturableFace.Construction;

			var connector = new SideFaceConnector(aperture.BackAperturableFace);
			// Maps the aperture's (Distance, MountingHeight) on the face surface to 3D, then
			// through the inverse connector matrix into connector-local coordinates, so the
			// preview starts where the aperture already is.
			connector.Location = connector.Matrix.Inverse.Transform(aperture.BackAperturableFace.Surface.TransformTo3D(new Point2D(aperture.Distance, aperture.MountingHeight)));
		
			LightObject.Connector = connector;

			m_face = aperture.BackAperturableFace;
			m_previewAperture = CreatePreviewAperture();
			m_faceTile = new Tile(m_face.Surface.MainRegion);
			m_faceContour = Contours.GetFaceContour(m_face, false);
			// The owner is remembered and then removed, so the construction is rebuilt as if the
			// aperture were absent while it is being moved.
			PrevApertureOwner = aperture.Owner;
			aperture.SetOwner(null);
			ChangeManager.Invalidate(m_face.Construction, ChangeAspect.Structure);
			ChangeManager.PerformUpdate();
		}

		protected override void OnUpdateTool()
		{
            m_aperture.SetOwner(PrevApertureOwner);

			// Distance and height come from the preview copy made in setup, so they must be read
			// before m_previewAperture is cleared below.
			var defDistance = m_previewAperture.Distance;
			var defHegiht = m_previewAperture.MountingHeight;

			ApertureDimensioner.Apply(m_aperture, defDistance, defHegiht);

            new PlaceADevice(m_aperture).Invoke(true);

			m_previewAperture = null;
			// Switching to selection ends this tool after one placement.
			Get.UIManager.SetCurrentToolType(ToolTypes.Selection);
		}

        protected override AbstractConnector GetConnectorUnderMouse()
        {
            Point2D point;
            ConstructionFace face;
            return FindConnector(out point, out face);
        }

        /// <summary>
        /// Caps the height so the aperture's top stays within the face bounds, with no lower bound.
        /// Example: a bounds height of 2.7 and an aperture height of 2.1 give a cap of 0.6, so 0.8
        /// becomes 0.6 while 0.4 is returned unchanged.
        /// </summary>
        private double ClampMountingHeight(double mountingHeight)
        {
            double apertureHeight = m_aperture.Height;
            double maxHeight = m_face.CalculateFaceArea(false).GetBounds().Height - apertureHeight;
            if (!(mountingHeight > maxHeight))
                return mountingHeight;

            return maxHeight;
        }

        /// <summary>
        /// Returns X, normal and Y, in that order, from the base plane captured in setup.
        /// </summary>
        protected override Tuple<Vector3D, Vector3D, Vector3D> GetRotationAxes()
        {
            Vector3D ortX = m_basePlane.OrtX;
            Vector3D normal = m_basePlane.Normal;
            Vector3D ortY = m_basePlane.OrtY;
            return new Tuple<Vector3D, Vector3D, Vector3D>(ortX, normal, ortY);
        }
    }
}
