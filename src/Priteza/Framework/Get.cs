/*
 * Static access point for application-wide managers and the current editing context. Each manager
 * is created once during type initialization and held in a get-only property. The Cur properties
 * walk from DocumentManager.MainDocument down to the current level, the current room and their
 * current elements. They yield null whenever a link on the way is null.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Framework.Document;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.Module.Operations;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Geom3D;

namespace Priteza.Framework
{
    public static class Get
    {
        public static PritezaSettings PritezaSettings { get; } = new PritezaSettings();

        public static DocumentManager DocumentManager { get; } = new DocumentManager();

        public static OperationManager OperationManager { get; } = new OperationManager();

        public static UIManager UIManager { get; } = new UIManager();

        public static ViewPanelManager ViewPanelManager { get; } = new ViewPanelManager();

        public static SkinManager SkinManager { get; } = new SkinManager();

        public static TileSelector TileSelector { get; } = new TileSelector();

        public static SaniSelector SaniSelector { get; } = new SaniSelector();

        public static GroupObjectSelector GroupObjectSelector { get; } = new GroupObjectSelector();

        public static ExportManager ExportManager { get; } = new ExportManager();

        public static Management Management { get; } = new Management();

        public static MaterialsManager MaterialsManager { get; } = new MaterialsManager();

        /// <summary>
        /// The global:: prefix is needed because inside Priteza.Framework the name Document would
        /// resolve to the Priteza.Framework.Document namespace.
        /// </summary>
        public static global::Priteza.Datamodel.Document.Document Document
        {
            get { return DocumentManager.MainDocument; }
        }

        public static Camera Camera
        {
            get { return Document?.Camera; }
        }

        public static Building CurBuilding
        {
            get { return Document?.Building; }
        }

        public static Level CurLevel
        {
            get { return Document?.CurrentLevel; }
        }

        public static Room CurRoom
        {
            get { return Document?.CurrentRoom; }
        }

        /// <summary>
        /// Wall and aperture come from the current level; room object, mural, region and group come
        /// from the current room; the light comes from the document itself.
        /// </summary>
        public static Wall CurWall
        {
            get { return CurLevel?.Walls.Current; }
        }

        public static Aperture CurAperture
        {
            get { return CurLevel?.Apertures.Current; }
        }

        public static RoomObject CurRoomObject
        {
            get { return CurRoom?.RoomObjects.Current; }
        }

        public static Mural CurMural
        {
            get { return CurRoom?.Murals.Current; }
        }

        public static Light CurLight
        {
            get { return Document?.Lights.Current; }
        }

        public static Region CurRegion
        {
            get { return CurRoom?.CurrentRegion; }
        }

        /// <summary>
        /// This is read from MaterialsManager rather than through the document, so it does not
        /// depend on a document being open.
        /// </summary>
        public static Material CurrentTexture
        {
            get { return MaterialsManager.CurrentTexture; }
        }

        public static GroupObject GetCurrentGroupObject()
        {
            return CurRoom?.GroupObjects.Current;
        }

        /// <summary>
        /// An explicitly current group wins. Otherwise Sanitary mode uses the current room object
        /// and every other mode uses the current mural, and the method returns that element's root
        /// parent group, or null if there is no element.
        /// </summary>
        public static GroupObject GetCurrentGroupObject(WorkModes workMode)
        {
            GroupObject group = GetCurrentGroupObject();
            if (group != null)
                return group;
            RoomElement element = workMode == WorkModes.Sanitary ? CurRoomObject : CurMural;
            return element?.GetRootParentGroup();
        }
    }
}
