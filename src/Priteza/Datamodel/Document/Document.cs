/*
 * Root of a project: holds the building, camera, viewpoints, lights, sun and sky, variations,
 * selection basket and plan page settings, and can build a ready-made starter project. The
 * constructor fills every collection with defaults and links changes of the current light and
 * current level to the static Updator selection events. CreateNew assembles one level with a
 * single room of four joined walls, finished surfaces, a door, a ceiling light and default
 * viewpoints. It then sets the camera from one of those viewpoints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Common;
using Priteza.Datamodel.Document.Basket;
using Priteza.Datamodel.DraftElements;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Viewpoints;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Document
{
    [Serializable]
    public class Document
    {
        public Document()
        {
            Building = new Building { Document = this };
            Camera = new Camera();
            Viewpoints = new List<Viewpoint>();
            CheckedViewpoints = new List<string>();
            Lights = new ElementCollection<Light>();
            Sun = new Sun();
            Sky = new Sky();
            Variations = new List<ProjectVariationInfo> { new ProjectVariationInfo("Variation 1") };
            // Every document starts with one variation, which is also the current one.
            CurrentProjectVariationInfo = Variations[0];
            ProjectSelectionBasketItems = new SelectionBasketItems("Project");
            PlanPageNodeSettings = new Dictionary<AssociatedMode, PlanPageNodeSetting>();
            CeilingProjectionHeight = 1200;
            FileName = string.Empty;
            // Both events are marked not serialized, so these two subscriptions are not part of
            // the serialized state.
            Lights.CurrentChanged += (sender, e) => Updator.CurLight.Fire();
            Building.Levels.CurrentChanged += (sender, e) => Updator.CurLevel.Fire();
        }

        public Building Building { get; private set; }

        public Level CurrentLevel
        {
            get { return Building.CurrentLevel; }
            set { Building.CurrentLevel = value; }
        }

        public Room CurrentRoom
        {
            get { return CurrentLevel?.CurrentRoom; }
            set
            {
                // A null room, or one without a Level, is ignored; the level is made current
                // before the room.
                if (value?.Level != null)
                {
                    CurrentLevel = value.Level;
                    value.Level.CurrentRoom = value;
                }
            }
        }

        public Camera Camera { get; set; }

        public List<Viewpoint> Viewpoints { get; private set; }

        public List<string> CheckedViewpoints { get; private set; }

        public ElementCollection<Light> Lights { get; private set; }

        public Sun Sun { get; set; }

        public Sky Sky { get; set; }

        public string FileName { get; set; }

        public List<ProjectVariationInfo> Variations { get; private set; }

        public int VariationsCount
        {
            get { return Variations.Count; }
        }

        public ProjectVariationInfo CurrentProjectVariationInfo { get; set; }

        public SelectionBasketItems ProjectSelectionBasketItems { get; private set; }

        public Dictionary<AssociatedMode, PlanPageNodeSetting> PlanPageNodeSettings { get; private set; }

        // The height (mm above the floor) from which a ceiling plan looks up.
        public double CeilingProjectionHeight { get; set; }

        public static Document CreateNew()
        {
            const double width = 3000, depth = 2500, height = 2500, thickness = 120;
            Document document = new Document();
            Level level = document.Building.AddLevel(new Level("Level 1", 0, height));
            Point2D[] corners = { new Point2D(0, 0), new Point2D(width, 0), new Point2D(width, depth), new Point2D(0, depth) };
            List<Wall> walls = new List<Wall>();
            // Wall i runs from corner i to the next corner, wrapping around: (0,0)-(3000,0),
            // (3000,0)-(3000,2500), (3000,2500)-(0,2500), (0,2500)-(0,0).
            for (int i = 0; i < corners.Length; i++)
            {
                walls.Add(new Wall(corners[i], corners[(i + 1) % corners.Length], thickness, height));
            }
            for (int i = 0; i < walls.Count; i++)
            {
                // Knot i sits at corner i and joins the wall ending there with the wall starting
                // there; for i = 0 the previous wall is walls[3], since (0 + 4 - 1) % 4 = 3.
                Knot knot = new Knot(corners[i]);
                Wall previous = walls[(i + walls.Count - 1) % walls.Count];
                knot.Walls.Add(previous);
                knot.Walls.Add(walls[i]);
                previous.EndKnot = knot;
                walls[i].StartKnot = knot;
            }
            Room room = level.AddRoom("Bathroom", walls);
            // The floor gets a tiled region, and the ceiling and every wall face get a plain
            // coloured textured region, each filling its parent region.
            room.Floor.Surface.MainRegion.AddRegion(new TiledRegion(new SimpleSchema(new Tile(300, 300, 8f, new Material(Color.FromArgb(200, 190, 175))))) { FillsParent = true });
            room.Ceil.Surface.MainRegion.AddRegion(new TexturedRegion(new RegionMaterial(new Material(Color.White))) { FillsParent = true });
            foreach (WallFace face in room.WallFaces)
            {
                face.Surface.MainRegion.AddRegion(new TexturedRegion(new RegionMaterial(new Material(Color.FromArgb(235, 232, 225)))) { FillsParent = true });
            }
            // The door goes on walls[0], the side along the X axis.
            AddDoor(level, walls[0]);
            // Centred in plan at (1500, 1250) and 50 mm under the 2500 mm wall height, at z =
            // 2450.
            Light light = new Light(new Point3D(width / 2, depth / 2, height - 50), Color.White, 1200);
            room.AddElement(light);
            document.Lights.Add(light);
            // The light is in both the room and the document list; making it Current fires
            // Updator.CurLight through the constructor's handler.
            document.Lights.Current = light;
            document.Viewpoints.AddRange(AutoViewpoint.CreateDefaultViewpoints(room));
            foreach (Viewpoint viewpoint in document.Viewpoints)
            {
                if (viewpoint.IsChecked)
                {
                    document.CheckedViewpoints.Add(viewpoint.InnerName);
                }
            }
            // The camera takes the first checked viewpoint, else the first non-empty one; with
            // neither it keeps its default state but is still marked initialized.
            Viewpoint first = document.Viewpoints.Find(v => v.IsChecked) ?? document.Viewpoints.Find(v => !(v is EmptyViewpoint));
            first?.Apply(document.Camera);
            document.Camera.Initialized = true;
            return document;
        }

        // A door of 800 x 2000 mm in the middle of the wall.
        private static void AddDoor(Level level, Wall wall)
        {
            DoorAperture door = new DoorAperture(800, 2000);
            // Centres the door: for the 3000 mm first wall and an 800 mm door, Distance = (3000 -
            // 800) / 2 = 1100.
            door.Distance = (wall.Length - door.Width) / 2;
            door.MountingHeight = 0;
            // The owner is set before the geometry is built, and the door joins the level's
            // apertures last.
            door.SetOwner(wall);
            door.ConstructGeometry();
            level.Apertures.Add(door);
        }
    }
}
