/*
 * Places sanitary room objects into the current room. CanActivate allows activation in three
 * cases: the sanitary selector has an object for the work mode's database (General in Sanitary
 * mode, Cabinet otherwise), the tool is pasting with a non-empty clipboard, or a current room
 * object exists outside any group. GetSourceRoomObject takes its object from the same sources,
 * checking paste first, then the selector, then the current object. GetPosition, IsWallMountable
 * and UpdateDefaultMountingHeight derive placement values from the preview's original object and
 * its connector.
 */
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework.Clipboard;
using Priteza.Framework.Sanitary;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Geom3D;

namespace PlaceTools
{
	// Placing sanitary tool
	internal sealed partial class PlaceSanitaryTool : PlaceObjectToolBase<RoomElementObject>
	{
		public override string InternalDescription
		{
			get { return "Place Sanitary Tool"; }
		}
		public PlaceSanitaryTool(ToolManager2 _manager)
			: base(_manager)
		{
		}

		public override bool CanActivate()
		{
			if (Priteza.Framework.Get.CurRoom == null)
				return false;

			// The selector is checked first, so a selector object enables the tool even in paste
			// mode with an empty clipboard.
			if (Priteza.Framework.Get.SaniSelector.GetRoomObject(Priteza.Framework.Get.UIManager.WorkMode == WorkModes.Sanitary ? SanitaryDatabaseTypes.General : SanitaryDatabaseTypes.Cabinet) != null)
				return true;
			if (Priteza.Framework.Get.UIManager.CurrentToolType == ToolTypes.PasteSanitary)
				return !Clipboard.IsEmpty;
			return (Priteza.Framework.Get.CurRoomObject != null && Priteza.Framework.Get.CurRoomObject.Group == null);
		}

		private RoomObject GetSourceRoomObject()
		{
			if (Priteza.Framework.Get.UIManager.CurrentToolType == ToolTypes.PasteSanitary)
			{
				// A pasted object keeps its current mounting height as its default; the result is
				// null when the clipboard holds no RoomObject.
				var obj = Clipboard.GetDataReference()?.Object as RoomObject;
				if (obj != null)
					obj.SetCustomDefaultMountingHeight(obj.MountingHeight);
				return obj;
			}
			var _ro = Priteza.Framework.Get.SaniSelector.GetRoomObject(Priteza.Framework.Get.UIManager.WorkMode == WorkModes.Sanitary ? SanitaryDatabaseTypes.General : SanitaryDatabaseTypes.Cabinet);
			if (_ro != null)
			{
				// The selector's object is deep-cloned, while the fallback below returns the
				// current room object itself.
				return (RoomObject)_ro.DeepClone();
			}
			return Priteza.Framework.Get.CurRoomObject;
		}

		public override Point3D GetPosition()
		{
			var p = base.GetPosition();
			// When the model has a snap point, X becomes the connector X plus the snap X; Y and Z
			// stay as the base computed them. For example, connector X 200 and snap X 15 give 215.
			var snapPointModel = SanitaryObjectTypeManager.Instance.GetSnapPoint(LightObject.OriginalObject as RoomObject, null);
			if (!snapPointModel.IsNaN())
			{
				p.X = LightObject.Connector.Location.X + snapPointModel.X;
			}
			return p;
		}

		public override System.Windows.Forms.Cursor PlacementCursor
		{
			get { return Priteza.Framework.Get.SkinManager.GetCursorById("PlaceRoomObject.cur"); }
		}

		private bool IsWallMountable()
		{
			var roomObject = LightObject.OriginalObject as RoomObject;
			if (roomObject == null || roomObject.SanitaryObject == null)
				return false;

			var subCat = SanitaryObjectTypeManager.Instance.GetObjectSubcategory(roomObject.SanitaryObject);

			// Basin, Cabinet, Urinal and Shower are wall-mountable; ToiletBasin and Hanging are
			// not. BathTub counts only with Wall or WallObsolete mounting, and any other
			// subcategory gives false.
			switch (subCat)
			{
				case SanitarySubCategoryTypes.Basin:
					return true;
				case SanitarySubCategoryTypes.Cabinet:
					return true;
				case SanitarySubCategoryTypes.ToiletBasin:
					return false;
				case SanitarySubCategoryTypes.Urinal:
					return true;
				case SanitarySubCategoryTypes.Hanging:
					return false;
				case SanitarySubCategoryTypes.Shower:
					return true;
				case SanitarySubCategoryTypes.BathTub:
					var type = roomObject.SanitaryObject.GetObjectType();
					if (type.MountingType == MountingTypes.Wall || type.MountingType == MountingTypes.WallObsolete)
						return true;
					break;
			}

			return false;
		}

		public override void Deactivate()
		{
			base.Deactivate();

			Priteza.Framework.Get.CurRoom.RoomObjects.IgnoreOnCurrentChange(PanelOnCurrentChange);
			Priteza.Framework.Get.UIManager.NotifyPlaceTool3DStateChanged(false, false);
			Priteza.Framework.Get.UIManager.StandardToolBar3D.HideLocateParamsPanel();
		}

		private void UpdateDefaultMountingHeight(RoomElement _re)
		{
			// Without a connector, the height is the default height plus the over-floor height
			// computed for it: 80 and 5 give 85. A ProjectionConnector gives the Z of its matrix
			// origin; any other connector gives the element's mounting height.
			if (_re.Connector == null)
			{
				double height = _re.GetDefaultMountingHeight();
				MountingDefaults.DefaultMountingHeight = height + _re.GetOverFloorHeight(height);
			}
			else
			{
				var pc = _re.Connector as ProjectionConnector;
				MountingDefaults.DefaultMountingHeight = pc != null ? pc.Matrix.Transform(Point3D.Zero).Z : _re.MountingHeight;
			}
		}
	}
}
