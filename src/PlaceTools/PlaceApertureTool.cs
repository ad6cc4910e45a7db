/*
 * Builds the aperture that this place tool drags and drops, and records that aperture's width and
 * height as the default size. The aperture comes from one of four sources: the clipboard, a
 * pending placement aperture, the current aperture, or a constructor loaded from a file. The
 * aperture is created lazily on the first read of CurrentAperture and cached until Activate or
 * Deactivate clears it. Activate allocates the per-region tile and per-face contour maps and
 * subscribes to aperture changes on the current level; Deactivate drops them, zeroes the default
 * size and unsubscribes, so the two run as a pair. ApertureType and the file name are static and
 * shared by every instance.
 */
using System.Collections.Generic;
using EditorTools;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Clipboard;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

namespace PlaceTools
{
	// Place aperture
	internal partial class PlaceApertureTool : PlaceObjectToolBase<ApertureObject>
	{
		/// <summary>
		/// Created in Activate and set to null in Deactivate, so these maps exist only while the
		/// tool is active.
		/// </summary>
		private Dictionary<TiledRegion, Priteza.Framework.UI.Tools.Snaping.Tile> tilesByRegion;
		private Dictionary<Priteza.Datamodel.Architect.ConstructionFace, Priteza.Framework.UI.Tools.Snaping.Contour> contoursByFace;
		private Aperture currentAperture;

		public override string InternalDescription
		{
			get { return "Place Aperture Tool"; }
		}

		public PlaceApertureTool(ToolManager2 _manager)
			: base(_manager)
		{
			// Clears only the ShowObstacle bit of the mode flags and leaves the other bits as they
			// are.
			GuiParams.Mode &= ~ToolModeKind.ShowObstacle;
		}
		
		/// <summary>
		/// Static, so every instance shares it; it decides which source CreateAperture accepts and
		/// which cursor PlacementCursor returns.
		/// </summary>
		public static ApertureTypes ApertureType { get; set; }
		/// <summary>
		/// Filled from user settings by GetConstructiveApertureFileName on first use and kept
		/// afterwards, so a later change of the settings path is not picked up while this holds a
		/// non-blank value.
		/// </summary>
		public static string ConstructiveApertureFileName { get; set; }

		private double DefaultWidth { get; set; }
		private double DefaultHeight { get; set; }

		protected Aperture CurrentAperture
		{
			get {
				// Builds the aperture on first read and then returns the cached one; Activate and
				// Deactivate reset the field, so each activation builds a fresh aperture.
				return currentAperture ?? (currentAperture = CreateAperture());
			}
		}

		private object LastApertureOwner { get; set; }

		protected virtual AbstractConnector CreateConnector()
		{
			return new DefaultConnector();
		}

		protected Aperture CreateAperture()
		{
			Aperture aperture;

			if (Priteza.Framework.Get.UIManager.CurrentToolType == ToolTypes.PasteWindow)
			{
				// In paste mode the clipboard's referenced object is cast and used directly, with
				// no Copy call here.
				aperture = (Aperture)Clipboard.GetDataReference().Object;

				Area forced_area = aperture.Shape;
				// The forced plane passes through the origin and is spanned by (1,0,0) and
				// (0,0,1).
				Plane forced_plane = new Plane(new Point3D(0.0, 0.0, 0.0), new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 0.0, 1.0));

				aperture.SetForcedParams(forced_plane, forced_area);
				aperture.ConstructGeometry();
			}
			else
			{
				// Sources are tried in order: the pending placement aperture, then the current
				// aperture, then a newly constructed one. The first two count only when their Type
				// equals ApertureType; otherwise the code falls through to the next source.
				if (PlacementState.ApertureToPlace != null && PlacementState.ApertureToPlace.Type == ApertureType)
				{
					aperture = PlacementState.ApertureToPlace.Copy();
				}
				else if (Priteza.Framework.Get.CurAperture != null && Priteza.Framework.Get.CurAperture.Type == ApertureType)
				{
					aperture = Priteza.Framework.Get.CurAperture.Copy();
					aperture.EnabledLeftCorner = aperture.EnabledRightCorner = false; // a plain window; the corner tool sets its flag again
					// ApplyWindowFrame checks the corner flags of CurAperture, not of this copy,
					// so the inner frame is still switched on when the source had a corner.
					ApplyWindowFrame(aperture);
					Plane forced_plane = new Plane(Point3D.Zero, Vector3D.OrtX, Vector3D.OrtZ);
					Area forced_area = aperture.Shape.Clone();
					aperture.SetForcedParams(forced_plane, forced_area);
				}
				else
				{
					// Empty when ApertureType is neither Window nor Door and no file name was set;
					// that empty value is passed to the constructor as it is.
					string filename = GetConstructiveApertureFileName();
					aperture = new ApertureConstructor(ApertureType, filename).Construct();
					ApplyWindowFrame(aperture);
					Area forced_area = aperture.Shape;
					Plane forced_plane = new Plane(new Point3D(0.0, 0.0, 0.0), new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 0.0, 1.0));

					aperture.SetForcedParams(forced_plane, forced_area);
					aperture.ConstructGeometry();
					// Only apertures implementing this interface get their transformable parts
					// refreshed, after ConstructGeometry has built the geometry.
					Priteza.Datamodel.Architect.Apertures.ISupportTransformableParts forceTransformable = aperture as Priteza.Datamodel.Architect.Apertures.ISupportTransformableParts;
					if (forceTransformable != null)
					{
						forceTransformable.UpdateTransformableParts();
					}
				}
			}

			// Recorded for every source, including a pasted aperture.
			DefaultWidth = aperture.Width;
			DefaultHeight = aperture.Height;

			return aperture;
		}

		protected virtual void ApplyWindowFrame(Aperture window)
		{
			// With no current aperture, nothing changes, even for a window.
			if (window == null || Priteza.Framework.Get.CurAperture == null)
				return;

			if (Priteza.Framework.Get.CurAperture.EnabledLeftCorner || Priteza.Framework.Get.CurAperture.EnabledRightCorner)
			{
				// A non-window aperture becomes null here and SetInnerFrameEnabled ignores it;
				// this path only ever enables the frame, never disables it.
				SetInnerFrameEnabled(window as WindowAperture, true);
			}
		}

		protected void SetInnerFrameEnabled(WindowAperture window, bool snapping)
		{
			if (window == null)
				return;

			// The parameter named snapping is simply the value stored in InnerFrameEnable.
			window.InnerFrameEnable = snapping;
		}

		private static string GetConstructiveApertureFileName()
		{
			// An explicitly set name wins; a blank or whitespace-only name counts as unset.
			if (!string.IsNullOrWhiteSpace(ConstructiveApertureFileName))
				return ConstructiveApertureFileName;

			if (ApertureType != ApertureTypes.Window && ApertureType != ApertureTypes.Door)
				return string.Empty;

			if (ApertureType == ApertureTypes.Window)
			{
				ConstructiveApertureFileName = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ConstructiveWindowPath;

				return ConstructiveApertureFileName;
			}

			if (ApertureType == ApertureTypes.Door)
			{
				ConstructiveApertureFileName = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ConstructiveDoorPath;

				return ConstructiveApertureFileName;
			}

			return string.Empty;
		}

		/// <summary>
		/// Moves the connector by _convert.X along X and, when height is preserved, by _convert.Y
		/// along Z; the Y coordinate and _convert.Z are never used. For example, _convert (5, 2, 9)
		/// with preserve true shifts X by 5 and Z by 2 and returns (5, 2); with preserve false it
		/// shifts only X and returns (5, 0).
		/// </summary>
		private Point2D ShiftConnector(SideFaceConnector _fs, Vector3D _convert, bool _preserveHeight)
		{
			double preservedHeight = _preserveHeight ? _convert.Y : 0.0;
			_fs.Location = new Point3D(_fs.Location.X + _convert.X, _fs.Location.Y, _fs.Location.Z + preservedHeight);

			return new Point2D(_convert.X, preservedHeight);
		}

		protected Priteza.Datamodel.Regions.Region GetPickedRegion(PickInfo pickInfo)
		{
			// A picked decoration tile resolves to the tiled region that holds it; any other kind
			// of pick gives null.
			Priteza.Datamodel.Regions.Region region = pickInfo.PickObject as Priteza.Datamodel.Regions.Region;
			if (region == null)
			{
				var decorationTile = pickInfo.PickObject as TileRegion;
				if (decorationTile != null)
					region = decorationTile.TiledRegion;
			}
			return region;
		}

		public override System.Windows.Forms.Cursor PlacementCursor
		{
			get {
				// Only SingleDoor, DoubleDoor and GarageDoor get the door cursor; every other
				// type, ApertureTypes.Door included, gets the window cursor.
				if (ApertureType != ApertureTypes.SingleDoor && ApertureType != ApertureTypes.DoubleDoor && ApertureType != ApertureTypes.GarageDoor)
					return Priteza.Framework.Get.SkinManager.GetCursorById("PlaceWindow.cur");

				return Priteza.Framework.Get.SkinManager.GetCursorById("PlaceDoor.cur");
			}
		}

		public override void Activate()
		{
			base.Activate();

			// Clearing the cache makes the next CurrentAperture read run CreateAperture again with
			// the current settings.
			LastApertureOwner = null;
			currentAperture = null;
			tilesByRegion = new Dictionary<TiledRegion, Priteza.Framework.UI.Tools.Snaping.Tile>();
			contoursByFace = new Dictionary<Priteza.Datamodel.Architect.ConstructionFace, Priteza.Framework.UI.Tools.Snaping.Contour>();
			// Must be matched by the IgnoreOnCurrentChange call in Deactivate.
			Priteza.Framework.Get.CurLevel.Apertures.SubscribeOnCurrentChange(OnCurrentChange);
		}

		public override void Deactivate()
		{
			base.Deactivate();

			LastApertureOwner = null;
			currentAperture = null;
			tilesByRegion = null;
			contoursByFace = null;
			// Zeroed so the last aperture's size is not kept after deactivation.
			DefaultWidth = 0.0;
			DefaultHeight = 0.0;
			Priteza.Framework.Get.CurLevel.Apertures.IgnoreOnCurrentChange(OnCurrentChange);
		}

		public override void RestoreLightVisibility()
		{
			// Makes the original object visible again before the base class restores the rest.
			if (LightObject != null && LightObject.OriginalObject != null)
				LightObject.OriginalObject.Visible = true;
			
			base.RestoreLightVisibility();
		}
	}
}
