/*
 * Renders offscreen parallel-projection images of the current level's floor, ceiling, wall faces,
 * roof bevels, plan regions and side elevations. It does this by temporarily reconfiguring global
 * state: the shared camera, the active viewpoint, five user visualization settings and element
 * visibility. Each public Get...Thumbnail method saves the current viewpoint and View3DProperties,
 * applies the caller's properties, and builds the Area to keep plus its complement inside the
 * bounds. It then hides elements, sets a parallel camera through AssignCamera, calls Draw and
 * captures the frame with CreateBitmap, which makes the complement transparent. Afterwards it
 * restores visibility from the lists returned by the hide methods and re-applies the saved
 * viewpoint. Results are tuples of image, kept area and a placement transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Thumbnails;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Viewpoints;
using Priteza.Datamodel.Common.XmlSerializer;
using System.Collections;
using Priteza.Datamodel.Output;
using Priteza.Datamodel.Architect;
using Priteza.Geom1D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using System.Drawing.Drawing2D;
using System.Drawing;
using Priteza.Geom2D;
using Priteza.Framework.UI.Auxiliary;
using Priteza.Framework;
using Priteza.Framework.Settings;
using Priteza.Datamodel.DraftElements;
using Priteza.Framework.DraftElements;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Framework.UI;
using Priteza.Framework.Skin.Controls;

namespace App.RoomEditor
{
	public partial class ParallelProjectionThumbnailMaker : IParallelProjectionThumbnailMaker3D
	{
		/// <summary>
		/// Returns null when there is no current level, room, level bounding rectangle or current
		/// viewpoint, or when no bitmap could be created. The level's BoundingRectangle only serves
		/// as a null check here; it is replaced by the bounds of the drawn area. The returned
		/// transform is a new, untransformed AffineTransform.
		/// </summary>
		public Tuple<Image, Area, AffineTransform> GetFloorThumbnail(Matrix transform, View3DProperties view3DProperties, bool incudeWalls)
		{
			if (Priteza.Framework.Get.CurLevel == null)
				return null;

			if (Priteza.Framework.Get.CurRoom == null)
				return null;

			var bounds = Priteza.Framework.Get.CurLevel.BoundingRectangle;
			if (bounds == null)
				return null;

			Viewpoint curViewpoint = GetCurrentViewpoint();
			if (curViewpoint == null)
				return null;

			var curView3DProperties = GetCurrentView3DProperties();
			// A null argument becomes Copy() of the current settings, and that object is what gets
			// applied and may get its ClippingDistance filled in below.
			if (view3DProperties == null)
				view3DProperties = curView3DProperties.Copy();
			SetCurrentView3DProperties(view3DProperties);

			// areaToReplace is the bounding rectangle minus the drawn area, i.e. the pixels
			// CreateBitmap clears to transparent, such as gaps between rooms or outside wall
			// footprints.
			Area areaToDraw = GetFloorThumbnailArea(incudeWalls);
			bounds = areaToDraw.GetBounds();
			Area areaToReplace = new Area(bounds);
			areaToReplace.Subtract(areaToDraw);

			// Ceiling visibility is read before the top viewpoint is activated, so
			// SetCurrentViewpoint can put it back afterwards.
			bool isEnabledCeilObject = Priteza.Framework.Get.CurRoom.Ceil.Visible;
			try
			{
				// The finally block ends offscreen mode and redraws even if rendering throws, so
				// views are not left in offscreen mode.
				BeginOffscreenDrawing();

				AutoViewpoint viewpoint = new TopViewpoint();
				Priteza.Framework.Get.ExportManager.ActivateViewpoint(viewpoint, Priteza.Framework.Get.CurRoom);
				// 3. Отключает отображение потолка
				ViewpointApplyObserver.ApplyViewpointSettings(false, true, null);

				// In UnionEdit and CeilingObjectEditor modes, the automatic clipping distance is
				// the document's CeilingProjectionHeight; in other modes it is the top viewpoint's
				// camera height for the room.
				bool isPossibleCurTop = Priteza.Framework.Get.UIManager.WorkMode == WorkModes.UnionEdit || Priteza.Framework.Get.UIManager.WorkMode == WorkModes.CeilingObjectEditor;

				double clippingDistance = 0, autoClippingDistance = 0;
				if (view3DProperties.AutoClippingDistance)
				{
					if (isPossibleCurTop)
					{
						autoClippingDistance = Priteza.Framework.Get.Document.CeilingProjectionHeight;
					}
					else
					{
						autoClippingDistance = TopViewpoint.GetCameraHeight(Priteza.Framework.Get.CurRoom);
					}
					clippingDistance = autoClippingDistance;
				}
				else
				{
					clippingDistance = view3DProperties.ClippingDistance;
				}
				// A NaN distance from either source falls back to the camera height. A NaN in the
				// properties is then overwritten with the distance actually used, so the
				// properties object reports the effective value.
				if (double.IsNaN(clippingDistance))
					clippingDistance = TopViewpoint.GetCameraHeight(Priteza.Framework.Get.CurRoom);
				if (double.IsNaN(view3DProperties.ClippingDistance))
					view3DProperties.ClippingDistance = clippingDistance;
				// Camera sits above the centre of the drawn area at the clipping height, e.g.
				// bounds X=0, Y=0, W=4000, H=3000 with distance 2700 gives (2000, 1500, 2700).
				Point3D point = new Point3D(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, clippingDistance);
				
				// The returned list (or null) holds only the objects hidden here and is handed
				// back to SetInvisibleElements after capture.
				var invisibleElements = SetInvisibleElementsByFacesWalls();

				// Camera width and height come from the area bounds, so the parallel view frames
				// exactly the drawn area.
				AssignCamera(viewpoint, point, viewpoint.Pan, viewpoint.Tilt, (RectangleF)bounds);

				Draw();

				Image image = CreateBitmap(bounds, areaToReplace, transform, RotateFlipType.RotateNoneFlipNone);
				
				SetInvisibleElements(invisibleElements);

				// Restoration runs inside try before the image check, so a null image still
				// restores settings and viewpoint.
				SetCurrentView3DProperties(curView3DProperties);
				SetCurrentViewpoint(curViewpoint, isEnabledCeilObject);

				if (image == null)
					return null;
				return new Tuple<Image, Area, AffineTransform>(image, areaToDraw, new AffineTransform());
			}
			finally
			{
				EndOffscreenDrawing();
				Draw();
			}
		}

		/// <summary>
		/// Same flow as GetFloorThumbnail and the same floor/wall area, but with a CenterViewpoint,
		/// ceiling display switched on, a fixed tilt of π/2 and a Rotate180FlipX result, which
		/// equals a vertical mirror of the captured frame.
		/// </summary>
		public Tuple<Image, Area, AffineTransform> GetCeilingThumbnail(Matrix transform, View3DProperties view3DProperties, bool incudeWalls)
		{
			if (Priteza.Framework.Get.CurLevel == null)
				return null;

			if (Priteza.Framework.Get.CurRoom == null)
				return null;

			var bounds = Priteza.Framework.Get.CurLevel.BoundingRectangle;
			if (bounds == null)
				return null;

			Viewpoint curViewpoint = GetCurrentViewpoint();
			if (curViewpoint == null)
				return null;

			var curView3DProperties = GetCurrentView3DProperties();
			if (view3DProperties == null)
				view3DProperties = curView3DProperties.Copy();
			SetCurrentView3DProperties(view3DProperties);

			Area areaToDraw = GetFloorThumbnailArea(incudeWalls);
			bounds = areaToDraw.GetBounds();
			Area areaToReplace = new Area(bounds);
			areaToReplace.Subtract(areaToDraw);

			bool isEnabledCeilObject = Priteza.Framework.Get.CurRoom.Ceil.Visible;
			try
			{
				BeginOffscreenDrawing();

				CenterViewpoint viewpoint = new CenterViewpoint();
				Priteza.Framework.Get.ExportManager.ActivateViewpoint(viewpoint, Priteza.Framework.Get.CurRoom);
				// 3. Включает отображение потолка
				ViewpointApplyObserver.ApplyViewpointSettings(true, true, Priteza.Framework.Get.CurLevel);

				// Unlike the floor path, auto clipping here always uses CeilingProjectionHeight,
				// and a NaN result falls back to the user's WallTileViewProjectionLineHeight
				// setting.
				double clippingDistance = view3DProperties.AutoClippingDistance ?
							  Priteza.Framework.Get.Document.CeilingProjectionHeight :
							  view3DProperties.ClippingDistance;
				if (double.IsNaN(clippingDistance))
					clippingDistance = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.WallTileViewProjectionLineHeight;
				if (double.IsNaN(view3DProperties.ClippingDistance))
					view3DProperties.ClippingDistance = clippingDistance;
				Point3D point = new Point3D(bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, clippingDistance);

				var invisibleElements = SetInvisibleElementsByFacesWalls();
				
				AssignCamera(viewpoint, point, viewpoint.Pan, Math.PI / 2, (RectangleF)bounds);

				Draw();

				Image image = CreateBitmap(bounds, areaToReplace, transform, RotateFlipType.Rotate180FlipX);

				SetInvisibleElements(invisibleElements);

				SetCurrentView3DProperties(curView3DProperties);
				SetCurrentViewpoint(curViewpoint, isEnabledCeilObject);

				if (image == null)
					return null;
				return new Tuple<Image, Area, AffineTransform>(image, areaToDraw, new AffineTransform());
			}
			finally
			{
				EndOffscreenDrawing();
				Draw();
			}
		}

		/// <summary>
		/// Snapshot of the five visualization user settings; SetCurrentView3DProperties writes the
		/// same five back, and the pair is used to save and restore them around each render.
		/// </summary>
		public View3DProperties GetCurrentView3DProperties()
		{
			return new View3DProperties(
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.EnableVisualizationEffects,
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsShadowEnabled,
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsReflectionEnabled,
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShadowDensity,
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsRenderingStyleEnabled);
		}

		#region Auxiliary methods

		private static void SetCurrentView3DProperties(View3DProperties view3DProperties)
		{
			Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.EnableVisualizationEffects = view3DProperties.EnabledVisualizationEffects;
			Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsShadowEnabled = view3DProperties.EnabledShadows;
			Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsReflectionEnabled = view3DProperties.EnabledReflection;
			Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.ShadowDensity = view3DProperties.ShadowDensity;
			Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.IsRenderingStyleEnabled = view3DProperties.EnabledRenderingStyle;
		}

		/// <summary>
		/// Union of each room's floor full area plus, when requested, each wall's ground footprint.
		/// It reads CurLevel directly, so callers check it for null first; a level with no rooms or
		/// walls yields an empty area.
		/// </summary>
		private static Area GetFloorThumbnailArea(bool incudeWalls)
		{
			var area = new Area();
			if (incudeWalls)
			{
				foreach (var wall in Priteza.Framework.Get.CurLevel.Walls)
					area.Add(wall.GetShapeOnGround());
			}
			foreach (var room in Priteza.Framework.Get.CurLevel.Rooms)
				area.Add(room.Floor.Surface.MainRegion.FullArea);
			return area;
		}

		/// <summary>
		/// Renders one construction face viewed horizontally from in front of it. Returns null for
		/// a null face, an arc-shaped face, no level or room, a null area or bounds, no current
		/// viewpoint, or a failed bitmap. The returned area includes the shapes of murals and room
		/// objects on the face.
		/// </summary>
		public Tuple<Image, Area, AffineTransform> GetFaceThumbnail(Matrix transform, View3DProperties view3DProperties,
				ConstructionFace face,
				ICollection<RoomObjectOnFace> roomObjectsOnFace
				, ICollection<MuralOnFace> muralsOnFace
				, ICollection<MuralOnFaceEx> muralsOnFaceEx
				)
		{
			if ((face == null) || (face.Shape is Arc2D)) // Для круглых стен рендерить нет смысла
				return null;

			if (Priteza.Framework.Get.CurLevel == null)
				return null;

			if (Priteza.Framework.Get.CurRoom == null)
				return null;

			// GetFaceAreaOnPlane adds shapes into the area it receives, so it is given the Clone()
			// result rather than the face's own region area.
			var area = face.Surface.MainRegion.Area.Clone();
			if (area == null)
				return null;
			MuralCollection localMurals;
			RoomObjectCollection localRoomObjects;
			area = GetFaceAreaOnPlane(area, roomObjectsOnFace, muralsOnFace,
				muralsOnFaceEx, out localRoomObjects, out localMurals);

			Rectangle2D bounds = area.GetBounds();
			if (bounds == null)
				return null;

			Area areaToReplace = new Area(bounds);
			areaToReplace.Subtract(area);

			Viewpoint curViewpoint = GetCurrentViewpoint();
			if (curViewpoint == null)
				return null;

			var curView3DProperties = GetCurrentView3DProperties();
			if (view3DProperties == null)
				view3DProperties = curView3DProperties.Copy();
			SetCurrentView3DProperties(view3DProperties);
			bool isEnabledCeilObject = Priteza.Framework.Get.CurRoom.Ceil.Visible; // Определяет видим ли потолок
			// Auto-hiding of walls and ceiling is switched off for the capture and, in the finally
			// block, switched back on only if it was on before.
			bool emState1 = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil;

			if (emState1)
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = false;

			Bitmap bitmap = null;
			try
			{
				CenterViewpoint viewpoint = new CenterViewpoint();
				Priteza.Framework.Get.ExportManager.ActivateViewpoint(viewpoint, Priteza.Framework.Get.CurRoom);
				// 3. Включает отображение потолка
				ViewpointApplyObserver.ApplyViewpointSettings(true, true, Priteza.Framework.Get.CurLevel);
				// Viewing direction is the face direction's normal reversed; the camera is pushed
				// along it by the clipping distance and panned by its angle to the Y axis.
				Vector2D direction = face.GlobalDirection.Normal() * -1;
				double clippingDistance = view3DProperties.AutoClippingDistance ?
					GetAutoClippingDistanceByFace(face, localRoomObjects, localMurals) :
					view3DProperties.ClippingDistance;
				// NaN falls back to the room's top camera height; a NaN in the properties is then
				// replaced by the distance used.
				if (double.IsNaN(clippingDistance))
					clippingDistance = TopViewpoint.GetCameraHeight(Priteza.Framework.Get.CurRoom);
				if (double.IsNaN(view3DProperties.ClippingDistance))
					view3DProperties.ClippingDistance = clippingDistance;

				// Camera X/Y is the middle of the face bounds along the face plus the offset, from
				// the face start point. Z is half the bounds height plus the global Z of the
				// face-local point at bounds.Y. Example: MinX=200, Width=3000 gives 1700 along the
				// face; Height=2700 with that point at Z=0 gives Z=1350.
				Vector2D enwardVector = (bounds.MinX + bounds.Width / 2) * face.GlobalDirection + direction * clippingDistance;
				Point3D cameraLocation1 = new Point3D(enwardVector.X + face.GlobalStartPoint.X, enwardVector.Y + face.GlobalStartPoint.Y, (bounds.Height / 2) + face.Construction.GlobalMatrix.Transform(new Point3D(0, 0, bounds.Y)).Z);
				List<RoomElement> invisibleElements = null;
				// With auto clipping, every object and mural in the face's room except those on
				// this face is hidden, so nearer items do not block the view.
				if (view3DProperties.AutoClippingDistance)
				{
					invisibleElements = SetInvisibleElements(face.Room, localRoomObjects, localMurals);
				}

				// Layer-based hiding is applied in addition; both lists are restored after
				// capture.
				List<RoomElement> invisibleElements1 = SetInvisibleElementsByFacesWalls();

				AssignCamera(viewpoint, cameraLocation1, direction.GetAngle(Vector2D.OrtY), 0, (RectangleF)bounds);
				Draw();
				bitmap = CreateBitmap(bounds, areaToReplace, transform, RotateFlipType.RotateNoneFlipNone);

				SetInvisibleElements(invisibleElements);
				SetInvisibleElements(invisibleElements1);
				SetCurrentView3DProperties(curView3DProperties);
			}
			finally
			{
				// The finally block only restores auto-hiding; the saved viewpoint is restored
				// after it, on normal completion.
				if (emState1)
					Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = true;
			}
			SetCurrentViewpoint(curViewpoint, isEnabledCeilObject);

			if (bitmap == null)
				return null;
			return new Tuple<Image, Area, AffineTransform>(bitmap, area, new AffineTransform());
		}

		/// <summary>
		/// Adds the plane shape of each mural (both kinds) and each room object to the given area,
		/// and collects the underlying murals and room objects. GetAutoClippingDistanceByFace and
		/// SetInvisibleElements use these collections. All three inputs must be non-null for
		/// foreach; empty inputs leave the area unchanged and return empty collections.
		/// </summary>
		private static Area GetFaceAreaOnPlane(Area area, IEnumerable<RoomObjectOnFace> roomObjectsOnFace
			, IEnumerable<MuralOnFace> muralsOnFace
			, IEnumerable<MuralOnFaceEx> muralsOnFaceEx
			, out RoomObjectCollection roomObjects
			, out MuralCollection murals)
		{
			murals = new MuralCollection();
			roomObjects = new RoomObjectCollection();
			foreach (var mural in muralsOnFace)
			{
				area.Add(mural.ShapeOnPlane);
				murals.Add(mural.Mural);
			}
			foreach (var mural in muralsOnFaceEx)
			{
				area.Add(mural.ShapeOnPlane);
				murals.Add(mural.Mural);
			}
			foreach (var roomObject in roomObjectsOnFace)
			{
				area.Add(roomObject.ShapeOnFace);
				roomObjects.Add(roomObject.RoomObject);
			}
			return area;
		}

		/// <summary>
		/// Renders the underside of a wall's roof bevel. This path uses viewpoint.Recreate instead
		/// of ExportManager.ActivateViewpoint and does not enter offscreen drawing mode. The camera
		/// tilt is the bevel's Angle.
		/// </summary>
		public Tuple<Image, Area, AffineTransform> GetRoofBevelThumbnail(Matrix transform, View3DProperties view3DProperties, Wall wall)
		{
			if (Priteza.Framework.Get.CurLevel == null)
				return null;

			if (Priteza.Framework.Get.CurRoom == null)
				return null;

			Viewpoint curViewpoint = GetCurrentViewpoint();
			if (curViewpoint == null)
				return null;

			var curView3DProperties = GetCurrentView3DProperties();
			if (view3DProperties == null)
				view3DProperties = curView3DProperties.Copy();
			SetCurrentView3DProperties(view3DProperties);

			bool isEnabledCeilObject = Priteza.Framework.Get.CurRoom.Ceil.Visible; // Определяет видим ли потолок

			CenterViewpoint viewpoint = new CenterViewpoint();
			ViewpointApplyObserver.ApplyViewpointSettings(true, true, Priteza.Framework.Get.CurLevel);
			viewpoint.Recreate(Priteza.Framework.Get.CurRoom);

			// The bevel's bottom-face area is shifted by the wall height along 2D Y. Bounds are
			// taken before the connected regions are subtracted, so those holes fall inside
			// areaToReplace and are cleared.
			AffineTransform translate = AffineTransform.GetTranslateInstance(0, wall.Height + 0);
			Area area = translate.CreateTransformedArea(wall.RoofBevel.BottomFace.Surface.MainRegion.Area);
			Rectangle2D bounds = area.GetBounds();
			foreach (var region in wall.RoofBevel.BottomFace.Surface.MainRegion.Connections)
				area.Subtract(translate.CreateTransformedArea(region.Area));

			Area areaToReplace = new Area(bounds);
			areaToReplace.Subtract(area);

			// получим новую точку камеры
			PlaneSurface surface = (PlaneSurface)wall.RoofBevel.BottomFace.Surface;
			// Pan comes from the horizontal part of the plane's X axis, turned to its normal and
			// reversed.
			Vector2D direction = new Vector2D(surface.GlobalPlane.OrtX.X, surface.GlobalPlane.OrtX.Y).Normal();
			direction *= -1;

			List<RoomElement> invisibleElements = null;
			if (view3DProperties.AutoClippingDistance)
			{
				// Empty keep-collections mean all visible objects and murals of the current room
				// are hidden under auto clipping.
				invisibleElements = SetInvisibleElements(Priteza.Framework.Get.CurRoom, new RoomObjectCollection(), new MuralCollection());
			}

			Vector3D normal = surface.GlobalPlane.Normal;
			// Camera sits 500 units along the plane normal from the surface centre.
			AssignCamera(viewpoint, surface.CenterPoint + 500*normal, 
				direction.GetAngle(Vector2D.OrtY), wall.RoofBevel.Angle, (RectangleF)bounds);
			Draw();

			Image image = CreateBitmap(bounds, areaToReplace, transform, RotateFlipType.RotateNoneFlipNone);

			SetInvisibleElements(invisibleElements);
			SetCurrentView3DProperties(curView3DProperties);
			SetCurrentViewpoint(curViewpoint, isEnabledCeilObject);

			if (image == null)
				return null;
			return new Tuple<Image, Area, AffineTransform>(image, area, new AffineTransform());
		}

		/// <summary>
		/// Renders one region on a plane surface. Camera distance and tilt are chosen by surface
		/// type, the result carries regionInView.Matrix as its placement, and a second CreateBitmap
		/// pass rotates the image when that matrix has an angle. Returns null for a null region, a
		/// non-plane surface, no current viewpoint or a failed or empty bitmap.
		/// </summary>
		public Tuple<Image, Area, AffineTransform> GetRegionInViewThumbnail(Matrix transform, View3DProperties view3DProperties,
			RegionInView regionInView, RoomObjectCollection roomObjects)
		{
			if (regionInView == null)
				return null;

			PlaneSurface surface = regionInView.Region.Surface as PlaneSurface;
			if (surface == null)
				return null;

			Viewpoint curViewpoint = GetCurrentViewpoint();
			if (curViewpoint == null)
				return null;

			var curView3DProperties = GetCurrentView3DProperties();
			if (view3DProperties == null)
				view3DProperties = curView3DProperties.Copy();
			SetCurrentView3DProperties(view3DProperties);

			bool isEnabledCeilObject = Priteza.Framework.Get.CurRoom.Ceil.Visible; // Определяет видим ли потолок
			bool emState1 = Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil;

			if (emState1)
				Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = false;

			CenterViewpoint viewpoint = new CenterViewpoint();
			ViewpointApplyObserver.ApplyViewpointSettings(true, true, Priteza.Framework.Get.CurLevel);
			viewpoint.Recreate(Priteza.Framework.Get.CurRoom);

			var face = surface.Face;
			Area area = regionInView.Region.Area.Clone();
			Rectangle2D bounds = area.GetBounds();

			RotateFlipType rft = RotateFlipType.RotateNoneFlipNone;

			// Negated once here and once more when ReversedX, so a reversed region pans along the
			// plane's X-axis normal itself.
			Vector2D surfaceDirection = new Vector2D(surface.GlobalPlane.OrtX.X, surface.GlobalPlane.OrtX.Y).Normal();
			surfaceDirection *= -1;
			if (regionInView.ReversedX)
				surfaceDirection *= -1;
			double xAngle = 0;
			double cameraDistance = 500;
			bool changeDistance = true;
			double xAngleByOy = surfaceDirection.GetAngle(Vector2D.OrtY);
			// Defaults: distance 500, tilt 0, and a manual clipping distance may replace the
			// distance; Ceiling only raises the default distance to 1000.
			if (surface.Type == SurfaceType.Ceiling)
			{
				cameraDistance = 1000;
			}
			else
				if (surface.Type == SurfaceType.WayfinderBevel)
				{
					// Wayfinder bevels tilt by their construction's angle and keep the fixed 500
					// distance.
					xAngle = face.Construction.Angle;
					changeDistance = false;
				}
				else
					if (surface.Type == SurfaceType.RoofBevelSide)
					{
						// Tilt is the normal's angle from Z minus π/2, e.g. a normal 30° off Z
						// gives π/6 − π/2 = −π/3; the distance is fixed at 200.
						xAngle = surface.GlobalPlane.Normal.GetAngle(Vector3D.OrtZ) - Math.PI / 2;
						cameraDistance = 200;
						changeDistance = false;
					}
					else
						if (surface.Type == SurfaceType.RoofBevelBottom)
						{
							xAngle = surface.GlobalPlane.Normal.GetAngle(Vector3D.OrtZ);
							xAngle += -Math.PI/2;
							cameraDistance = 200;
							changeDistance = false;
						}
						else
							if (surface.Type == SurfaceType.RoofBevelFloor || surface.Type == SurfaceType.FloorBevel)
							{
								// Normal pointing up gives −π/2, pointing down gives +π/2, a
								// horizontal normal gives 0.
								xAngle = - Math.Sign(surface.GlobalPlane.Normal.Z) * Math.PI / 2;
							}
							else
							{
								if (surface.Type == SurfaceType.FloorTop)
								{
									// Floor tops are tilted π/2 and mirrored vertically, as in
									// GetCeilingThumbnail.
									xAngle = Math.PI / 2;
									rft = RotateFlipType.Rotate180FlipX;
								}
							}

			// temp keeps the type's default so a NaN manual distance reverts to it, e.g. Ceiling
			// with manual NaN ends at 1000.
			double temp = cameraDistance;
			if (!view3DProperties.AutoClippingDistance && changeDistance)
				cameraDistance = view3DProperties.ClippingDistance;
			if (double.IsNaN(cameraDistance))
				cameraDistance = temp;
			if (double.IsNaN(view3DProperties.ClippingDistance))
				view3DProperties.ClippingDistance = cameraDistance;

			// Reversed regions get a 180° rotation, replacing any flip chosen above, including
			// FloorTop's.
			if (regionInView.ReversedX)
				rft = RotateFlipType.Rotate180FlipNone;

			Area areaToReplace = new Area(bounds);
			areaToReplace.Subtract(area);

			List<RoomElement> invisibleElements = null;

			if (view3DProperties.AutoClippingDistance)
			{
				// The room's own murals are passed as the keep list, so only room objects outside
				// roomObjects get hidden.
				invisibleElements = SetInvisibleElements(face.Room, roomObjects, face.Room.Murals);
			}
			try
			{
				BeginOffscreenDrawing();
				AssignCamera(viewpoint, surface.CenterPoint + cameraDistance * surface.GlobalPlane.Normal,
					xAngleByOy, xAngle, (RectangleF)bounds);
				Draw();
				Bitmap bitmap = CreateBitmap(bounds, areaToReplace, transform, rft);

				SetInvisibleElements(invisibleElements);
				SetCurrentView3DProperties(curView3DProperties);
				SetCurrentViewpoint(curViewpoint, isEnabledCeilObject);

				// Auto-hiding is restored only on this normal path, before the null check.
				if (emState1)
					Priteza.Framework.Get.PritezaSettings.CurrentUserSettings.AutoHideWallsAndCeil = true;

				if (bitmap == null)
					return null;

				// Rotates the capture to the region's matrix; that pass returns null when the
				// transformed region is empty.
				bitmap = CreateBitmap(bitmap, transform, regionInView);
				return bitmap == null ? null : new Tuple<Image, Area, AffineTransform>(bitmap, area, regionInView.Matrix);
			}
			finally
			{
				EndOffscreenDrawing();
				Draw();
			}
		}

		/// <summary>
		/// Sets the global offscreen flag and notifies every registered PickableView;
		/// EndOffscreenDrawing reverses both and is called from finally blocks.
		/// </summary>
		private void BeginOffscreenDrawing()
		{
			Updator.IsOffscreenDrawing = true;
			foreach (PickableView view in PickableViewRegistry.Views)
				view.OffscreenDrawingBegin();
		}

		private void EndOffscreenDrawing()
		{
			Updator.IsOffscreenDrawing = false;
			foreach (PickableView view in PickableViewRegistry.Views)
				view.OffscreenDrawingEnd();
		}

		/// <summary>
		/// One image per segment, each covering segment length × level height. The pan comes from
		/// the first segment only, so all segments are shot from the same direction. Transforms
		/// translate along X by cumulative length starting at −shiftX, e.g. shiftX=100 with lengths
		/// 3000 and 2000 gives −100 and 2900. Empty segments give null; null images are still added
		/// to the result.
		/// </summary>
		public List<Tuple<Image, Area, AffineTransform>> GetSideElevationThumbnail(Matrix transform, View3DProperties view3DProperties, double shiftX, List<Segment2D> segments)
		{
			if (segments.Count == 0)
				return null;

			Viewpoint curViewpoint = GetCurrentViewpoint();
			if (curViewpoint == null)
				return null;

			var curView3DProperties = GetCurrentView3DProperties();
			if (view3DProperties == null)
				view3DProperties = curView3DProperties.Copy();
			SetCurrentView3DProperties(view3DProperties);

			bool isEnabledCeilObject = Priteza.Framework.Get.CurRoom.Ceil.Visible; // Определяет видим ли потолок

			CenterViewpoint viewpoint = new CenterViewpoint();
			Priteza.Framework.Get.ExportManager.ActivateViewpoint(viewpoint, Priteza.Framework.Get.CurRoom);
			// 3. Включает отображение потолка
			ViewpointApplyObserver.ApplyViewpointSettings(true, true, Priteza.Framework.Get.CurLevel);

			// Reversed normal of the first segment, normalized, used as the shared viewing
			// direction.
			Vector2D ort = -new Vector2D(segments[0].P1, segments[0].P2).Normal();
			ort.Normalize();

			double maxHeight = Priteza.Framework.Get.CurLevel.Height;
			List<Tuple<Image, Area, AffineTransform>> result = new List<Tuple<Image, Area, AffineTransform>>();
			double shift = -shiftX;
			foreach (var segment in segments)
			{
				// Camera at the segment centre at half the level height, so the level's full
				// height fits in the frame.
				Point3D location = new Point3D(segment.Center, maxHeight / 2);
				double length = segment.P1.Distance(segment.P2);
				var invisibleElements = SetInvisibleElementsByFacesWalls();
				AssignCamera(viewpoint, location, ort.GetAngle(Vector2D.OrtY), 0, new RectangleF(0, 0, (float)length, (float)maxHeight));
				Draw();
				// Area.Empty means no pixels are cleared in elevation images.
				Image image = CreateBitmap(new Rectangle2D(0, 0, length, maxHeight), Area.Empty, transform, RotateFlipType.RotateNoneFlipNone);
				SetInvisibleElements(invisibleElements);
				AffineTransform at = AffineTransform.GetTranslateInstance(shift, 0);
				result.Add(new Tuple<Image, Area, AffineTransform>(image, new Area(new Rectangle2D(0, 0, length, maxHeight)), at));
				shift += length;
			}
			SetCurrentView3DProperties(curView3DProperties);
			SetCurrentViewpoint(curViewpoint, isEnabledCeilObject);

			if (result.Count == 0)
				return null;

			return result;
		}

		/// <summary>
		/// Turns areaToReplace into a GraphicsPath in output space via transform and gets the pixel
		/// rectangle of bounds. It shifts the path so that rectangle's corner is the origin, then
		/// gets a bitmap of that size from the two-argument CreateBitmap (null passes through).
		/// Clearing runs after RotateFlip, so the path is matched against the rotated image.
		/// </summary>
		private static Bitmap CreateBitmap(Rectangle2D bounds, Area areaToReplace, Matrix transform, RotateFlipType rotateFlipType = RotateFlipType.RotateNoneFlipNone)
		{
			using (GraphicsPath path = Converter.Shape2GraphicsPath(areaToReplace, new AffineTransform(transform), 1))
			{
				RectangleF thumbnailBounds = GetRectangle(bounds, transform);
				using (Matrix tmp = AffineTransform.GetTranslateInstance(-thumbnailBounds.X, -thumbnailBounds.Y).GetMatrix())
					path.Transform(tmp);
				Bitmap result = CreateBitmap(thumbnailBounds.Width, thumbnailBounds.Height);
				if (result == null)
					return null;

				if (rotateFlipType != RotateFlipType.RotateNoneFlipNone)
					result.RotateFlip(rotateFlipType);
				ClearReplacedArea(result, thumbnailBounds.Width, path);

				return result;
			}
		}

		/// <summary>
		/// If the bitmap's width differs from the expected width, the path is scaled and flattened
		/// to match, e.g. expected 400, actual 800 gives scale 2. SourceCopy makes the Transparent
		/// fill overwrite pixels; normal blending would leave them unchanged.
		/// </summary>
		private static void ClearReplacedArea(Image bitmap, double width, GraphicsPath path)
		{
			double scale = bitmap.Width / width;
			if (Math.Abs(scale - 1) > 1e-5)
				path.Flatten(AffineTransform.GetScaleInstance(scale, scale).GetMatrix());

			if (path.PointCount > 0)
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					g.CompositingMode = CompositingMode.SourceCopy;
					g.FillPath(Brushes.Transparent, path);
				}
			}
		}

		/// <summary>
		/// Returns the input unchanged when the matrix angle is about 0. Otherwise it draws a
		/// resized copy of the input rotated into a new bitmap sized by the region transformed
		/// through the matrix, and disposes the input. An empty transformed region disposes the
		/// input and returns null.
		/// </summary>
		private static Bitmap CreateBitmap(Bitmap bitmap, Matrix transform, RegionInView regionInView)
		{
			if (Math.Abs(regionInView.Matrix.Angle - 0) < 1e-5)
				return bitmap;

			double angle = regionInView.Matrix.Angle;
			Area areaOld = regionInView.Region.Area;
			Area area = areaOld.CreateTransformedArea(new AffineTransform(transform));
			Rectangle2D bounds = area.GetBounds();
			area = area.CreateTransformedArea(AffineTransform.GetTranslateInstance(-bounds.X, -bounds.Y));
			// The region moved to the origin and rotated gives oldBounds, whose corner is shifted
			// to 0,0 when drawing so the rotated image starts at the bitmap origin.
			area = area.CreateTransformedArea(AffineTransform.GetRotateInstance(angle));

			Area areaNew = areaOld.CreateTransformedArea(regionInView.Matrix);
			if (areaNew.GetBounds().IsEmpty())
			{
				bitmap.Dispose();
				return null;
			}
			RectangleF newBounds = GetRectangle(areaNew.GetBounds(), transform);
			Rectangle2D oldBounds = area.GetBounds();

			// Sizes are truncated to whole pixels.
			var result = new Bitmap((int)newBounds.Width, (int)newBounds.Height);
			using (Bitmap temp = new Bitmap(bitmap, (int)bounds.Width, (int)bounds.Height))
			{
				using (Graphics g = Graphics.FromImage(result))
				{
					g.PageUnit = GraphicsUnit.Pixel;
					if (regionInView.Region.Surface.Type == SurfaceType.RoofBevelBottom)
					{
						// Переворачивает
						angle = -angle;
						g.TranslateTransform((float)-bounds.Width / 2, (float)-bounds.Height / 2);
						oldBounds = new Rectangle2D(-newBounds.Width / 2, -newBounds.Height / 2, newBounds.Width, newBounds.Height);
					}

					// Graphics.RotateTransform takes degrees, e.g. π/2 becomes 90.
					float angle1 = (float)(angle * 180 / Math.PI);
					// Append order: any centring translate is applied first, then rotation, then
					// the shift by −oldBounds.
					g.RotateTransform(angle1, MatrixOrder.Append);
					g.TranslateTransform(-(float)oldBounds.X, -(float)oldBounds.Y, MatrixOrder.Append);
					g.DrawImage(temp, 0, 0);
				}
				bitmap.Dispose();
				bitmap = result;
			}
			return bitmap;
		}

		/// <summary>
		/// Re-applies a saved viewpoint to the global camera when it is non-null, re-activates it
		/// for the current room, restores ceiling visibility and redraws.
		/// </summary>
		private static void SetCurrentViewpoint(Viewpoint viewpoint, bool ceilingVisible)
		{
			if (viewpoint != null)
				viewpoint.Apply(Priteza.Framework.Get.Camera);
			Priteza.Framework.Get.ExportManager.ActivateViewpoint(viewpoint, Priteza.Framework.Get.CurRoom);
			// 3. Включает/отключает отображение потолка
			ViewpointApplyObserver.ApplyViewpointSettings(ceilingVisible, true, Priteza.Framework.Get.CurLevel);
			Draw();
		}

		/// <summary>
		/// Transforms two opposite corners and takes min and absolute differences, so flipping
		/// transforms still give a positive size. Example: scale (0.1, −0.1) on (0,0)-(4000,3000)
		/// gives (0,0) and (400,−300), hence x=0, y=−300, w=400, h=300.
		/// </summary>
		private static RectangleF GetRectangle(Rectangle2D bounds, Matrix transform)
		{
			PointF[] points = new PointF[2];
			points[0] = new PointF((float)bounds.MinX, (float)bounds.MinY);
			points[1] = new PointF((float)bounds.MaxX, (float)bounds.MaxY);
			transform.TransformPoints(points);

			float x = Math.Min(points[0].X, points[1].X);
			float y = Math.Min(points[0].Y, points[1].Y);
			float width = Math.Abs(points[0].X - points[1].X);
			float height = Math.Abs(points[0].Y - points[1].Y);
			return new RectangleF(x, y, width, height);
		}

		/// <summary>
		/// A clone of the global camera is modified and assigned back, so its remaining properties
		/// carry over. The projection is set to parallel, Near to NaN, and the size is truncated
		/// from the bounds. A null viewpoint makes this a no-op.
		/// </summary>
		private static void AssignCamera(Viewpoint viewpoint, Point3D location, double pan, double tilt, RectangleF bounds)
		{
			if (viewpoint == null)
				return;

			// Создаем камеру
			Camera camera = Priteza.Framework.Get.Camera.Clone();
			camera.Near = float.NaN;
			camera.Location = location;
			camera.Pan = pan;
			camera.Tilt = tilt;
			camera.Width = (int)bounds.Width;
			camera.Height = (int)bounds.Height;
			camera.Projection = Camera.ProjectionType.Parallel;

			Priteza.Framework.Get.Camera.Assign(camera);
		}

		/// <summary>
		/// Returns 500 when there are no room objects or murals. Otherwise footprints are rotated
		/// about the face start, and the distance reaches past them: object bounds offset from the
		/// start Y plus height plus 100, and for murals the height is at least 1000, the larger
		/// result winning. Example: objects offset 50, height 600 give 750; a mural offset 0,
		/// height 20 gives 1100; result 1100.
		/// </summary>
		private static double GetAutoClippingDistanceByFace(ConstructionFace face, RoomObjectCollection roomObjects, MuralCollection murals)
		{
			const double DEFAULT_AUTO_CLIPPING_DISTANCE = 500;

			Area roomObjectsArea = roomObjects.Count > 0 ? roomObjects[0].GetShapeOnGround() : null;

			for (int index = 1; index < roomObjects.Count; index++) 
				roomObjectsArea.Add(roomObjects[index].GetShapeOnGround());

			Area muralsArea = Area.Empty;
			if (murals.Count > 0)
				muralsArea = murals[0].GetShapeOnGround();
			for (int index = 1; index < murals.Count; index++)
				muralsArea.Add(murals[index].GetShapeOnGround());

			if ((muralsArea.IsEmpty()) && (roomObjectsArea == null))
				return DEFAULT_AUTO_CLIPPING_DISTANCE;

			Vector2D directionX = Vector2D.OrtX;
			double xAngle = directionX.GetAngle(face.GlobalDirection);

			var clippingDistance = DEFAULT_AUTO_CLIPPING_DISTANCE;
			if (roomObjectsArea != null)
			{
				var roomObjectsBounds = roomObjectsArea.CreateTransformedArea(AffineTransform.GetRotateInstance(xAngle, face.GlobalStartPoint.X, face.GlobalStartPoint.Y)).GetBounds();
				clippingDistance = roomObjectsBounds.Y - face.GlobalStartPoint.Y + roomObjectsBounds.Height + 100;
			}
			if (!muralsArea.IsEmpty())
			{
				var muralsBounds = muralsArea.CreateTransformedArea(AffineTransform.GetRotateInstance(xAngle, face.GlobalStartPoint.X, face.GlobalStartPoint.Y)).GetBounds();
				clippingDistance = Math.Max(muralsBounds.Y - face.GlobalStartPoint.Y + Math.Max(muralsBounds.Height, 1000) + 100, clippingDistance);
			}

			return clippingDistance;
		}

		/// <summary>
		/// Hides room objects not shown by the active drawing layers. In UnionEdit or
		/// CeilingObjectEditor it also applies the associated mode's layers and hides that mode's
		/// listed hidden elements. Only elements switched here from visible to hidden are listed,
		/// without duplicates, so restoring them returns the previous state; null means nothing
		/// changed.
		/// </summary>
		private List<RoomElement> SetInvisibleElementsByFacesWalls()
		{
			var invisibleElements = new List<RoomElement>();
			DrawingLayers drawingLayers = ViewDrawingConfiguration.GetActiveDrawingLayers(Priteza.Framework.Get.UIManager.GetCurrentWorkModeCategory(),
				Priteza.Framework.Get.UIManager.ViewMode);
			invisibleElements.AddRange(SetInvisibleRoomObjects(drawingLayers));

			if (Priteza.Framework.Get.UIManager.WorkMode == WorkModes.UnionEdit || Priteza.Framework.Get.UIManager.WorkMode == WorkModes.CeilingObjectEditor)
			{
				AssociatedMode mode = DraftElementManager.GetAssociatedMode();
				if (mode != null && Priteza.Framework.Get.Document.PlanPageNodeSettings.ContainsKey(mode))
				{
					drawingLayers = ViewDrawingConfiguration.GetActiveDrawingLayers((WorkModeCategory)mode.WorkModeCategory, (ViewModes)mode.ViewMode);
					invisibleElements.AddRange(SetInvisibleRoomObjects(drawingLayers));
					var hiddenElements = Priteza.Framework.Get.Document.PlanPageNodeSettings[mode].HiddenRoomElements;
					if (hiddenElements == null)
						return invisibleElements.Count > 0 ? invisibleElements : null;

					foreach (var hiddenElement in hiddenElements)
					{
						if (hiddenElement.Visible)
						{
							hiddenElement.Visible = false;
							if (!invisibleElements.Contains(hiddenElement))
								invisibleElements.Add(hiddenElement);
						}
					}
				}
			}
			return invisibleElements.Count > 0 ? invisibleElements : null;
		}

		/// <summary>
		/// Empty layers hide nothing. Only visible objects of the current room are checked, and an
		/// object without a sanitary object passes a null type to the layer check.
		/// </summary>
		private List<RoomObject> SetInvisibleRoomObjects(DrawingLayers layers)
		{
			var invisibleRoomObjects = new List<RoomObject>();
			if ((layers == DrawingLayers.Empty) || DrawingLayers.AreEmptyTypes(layers.Types))
				return invisibleRoomObjects;

			foreach (var roomObject in Priteza.Framework.Get.CurRoom.RoomObjects)
			{
				if (roomObject.Visible)
				{
					if (!layers.IsVisibleRoomObjectType(roomObject.SanitaryObject?.GetObjectType(),
						(int)Priteza.Framework.Get.UIManager.ViewMode))
					{
						roomObject.Visible = false;
						invisibleRoomObjects.Add(roomObject);
					}
				}
			}
			return invisibleRoomObjects;
		}

		/// <summary>
		/// Hides each visible room object and mural of the room that is not in the keep collections
		/// and returns them; the list may be empty but is never null.
		/// </summary>
		private static List<RoomElement> SetInvisibleElements(Room room, RoomObjectCollection roomObjects, MuralCollection murals)
		{
			List<RoomElement> invisibleElements = new List<RoomElement>();
			foreach (var roomObject in room.RoomObjects)
				if (roomObject.Visible && !roomObjects.Contains(roomObject))
				{
					roomObject.Visible = false;
					invisibleElements.Add(roomObject);
				}
			foreach (var mural in room.Murals)
				if (mural.Visible && !murals.Contains(mural))
				{
					mural.Visible = false;
					invisibleElements.Add(mural);
				}
			return invisibleElements;
		}

		/// <summary>
		/// Every listed element was visible before hiding, so setting Visible back to true restores
		/// it; null is a no-op.
		/// </summary>
		private static void SetInvisibleElements(List<RoomElement> invisibleElements)
		{
			if (invisibleElements == null)
				return;

			foreach (var invisibleElement in invisibleElements)
				invisibleElement.Visible = true;
		}

		#endregion

		/// <summary>
		/// Returns the control instance held by View3DResources.
		/// </summary>
		public IView3DPropertiesControl GetProperties3DControl()
		{
			return View3DResources.Properties3DControl;
		}
	}
}
