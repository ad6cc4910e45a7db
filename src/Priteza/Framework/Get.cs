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
    /// <summary>
    /// The program's services and its current items. The services are created once; the current items come
    /// from the main document (its current level and room and their collections' Current).
    /// </summary>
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

        /// <summary>The main document, or null when none is open.</summary>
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

        /// <summary>The material the texturing tools apply.</summary>
        public static Material CurrentTexture
        {
            get { return MaterialsManager.CurrentTexture; }
        }

        /// <summary>The current group object of the current room.</summary>
        public static GroupObject GetCurrentGroupObject()
        {
            return CurRoom?.GroupObjects.Current;
        }

        /// <summary>
        /// The group object the work mode edits: the room's current group, else the group of the current room
        /// object (sanitary mode) or of the current mural.
        /// </summary>
        public static GroupObject GetCurrentGroupObject(WorkModes workMode)
        {
            GroupObject group = GetCurrentGroupObject();
            if (group != null)
                return group;
            RoomElement element = workMode == WorkModes.Sanitary ? (RoomElement)CurRoomObject : CurMural;
            return element?.GetRootParentGroup();
        }
    }
}
