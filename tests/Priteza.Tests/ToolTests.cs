/*
 * Drives the 3D editing tools the way a user would, clicking, dragging and right-clicking at world
 * points through a shared ViewUnderHand, then asserts on the document model. xUnit creates one
 * MainWindow fixture for the class, so all tests share one view. The constructor runs before each
 * test and installs a new document, sets up the camera and clears errors. Dispose runs after each
 * test and puts tool, selectors, clipboard and snapping back to their defaults, so one test's
 * choices do not reach the next. ChooseInBrowser picks catalogue items by their shown name.
 * AssertNoErrors fails on any error report except those saying an action is not available here.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EditorTools;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Datamodel.Document;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiling;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Document.Selectors;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;
using Priteza.Framework.UI.Tools;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;
using Clipboard = Priteza.Framework.Clipboard.Clipboard;
using Region = Priteza.Datamodel.Regions.Region;

namespace Priteza.Tests
{
    public class ToolTests : IClassFixture<ToolTests.MainWindow>, IDisposable
    {
        /// <summary>
        /// These are click and drag targets in the default room. The tests treat y = 60 as the face
        /// of the south wall, x = 60 as the face of the west wall, and z = 0 as the floor.
        /// </summary>
        private static readonly Point3D SouthWall = new Point3D(600, 60, 1500), WestWall = new Point3D(60, 700, 1500), Floor = new Point3D(1500, 400, 0);

        /// <summary>
        /// This is the fixture's view, so every test in the class uses the same instance.
        /// </summary>
        private readonly ViewUnderHand view;

        /// <summary>
        /// Through IClassFixture, xUnit builds this once before the class's first test and disposes
        /// it after the last one.
        /// </summary>
        public sealed class MainWindow : IDisposable
        {
            internal ViewUnderHand View { get; } = new ViewUnderHand();

            public void Dispose()
            {
                View.Dispose();
            }
        }

        /// <summary>
        /// The view is reused, but each test gets a new document, so room objects, apertures and
        /// groups start from the defaults.
        /// </summary>
        public ToolTests(MainWindow window)
        {
            view = window.View;
            ErrorManager.ShowMessages = false;
            Get.DocumentManager.MainDocument = Document.CreateNew();
            ShowCurrentRoom();
        }

        /// <summary>
        /// The level's structure is invalidated and updated first, so the view's geometry matches
        /// the current document. The camera is then fixed at (1500, 2400, 1250) with a 90° view, so
        /// the same world point lands on the same pixel in every test.
        /// </summary>
        internal static void ShowCurrentRoom()
        {
            ChangeManager.Invalidate(Get.CurLevel, ChangeAspect.Structure);
            ChangeManager.PerformUpdate();
            ViewUnderHand.LookFromRoomCentre();
            Get.Camera.Location = new Point3D(1500, 2400, 1250);
            Get.Camera.AngleOfView = 90;
            // Reports raised while the room is being set up are cleared, so they do not count
            // against the test.
            ErrorManager.Clear();
        }

        /// <summary>
        /// The work mode is reset before the tool type. The selectors, texture and clipboard are
        /// emptied so no catalogue choice carries over.
        /// </summary>
        public void Dispose()
        {
            Get.UIManager.SwitchWorkMode(WorkModes.SELECT_WORK_MODE);
            Get.UIManager.SetDefaultToolType();
            Get.SaniSelector.SetRoomObject(SanitaryDatabaseTypes.Cabinet, null);
            Get.SaniSelector.SetRoomObject(SanitaryDatabaseTypes.General, null);
            Get.TileSelector.CurrentTilingSchema = null;
            Get.GroupObjectSelector.Current = null;
            Get.MaterialsManager.CurrentTexture = null;
            ObjectSetSelector.Instance.CurrentAccessorySet = null;
            Clipboard.SetData(null);
            // Snapping is turned back on because one test switches it off.
            PlacementSettings.Shared.IsSnappingEnabled = true;
        }

        internal static void ChooseInBrowser(string name)
        {
            // ResourceInitCompleted is called on a new module instance before the browser is
            // opened.
            new App.PritezaControlsModule().ResourceInitCompleted();
            Get.OperationManager.Execute("void ShowBaksetBrowser(object)");
            // Last() takes the most recently opened browser, since earlier calls in the same test
            // may have left others open.
            App.BasketBrowser browser = Application.OpenForms.OfType<App.BasketBrowser>().Last();
            var list = (ListBox)browser.Controls.Find("m_listBoxProducts", true).Single();
            // Single throws when no item, or more than one item, shows that name. Clicking Use
            // then applies the choice, which the tests see as a tool change.
            list.SelectedItem = list.Items.Cast<object>().Single(item => list.GetItemText(item) == name);
            ((Button)browser.Controls.Find("m_buttonUse", true).Single()).PerformClick();
        }

        private static void AssertNoErrors()
        {
            // Reports containing "is not available here" are ignored; all other reports are joined
            // into the failure message.
            string[] errors = ErrorManager.Reports.Where(r => !r.Contains("is not available here")).ToArray();
            Assert.True(errors.Length == 0, string.Join(Environment.NewLine, errors));
        }

        [Fact]
        public void PlaceSanitaryPutsTheCatalogueObjectOnTheClickedWallAndPasteACopyOfIt()
        {
            Room room = Get.CurRoom;
            ChooseInBrowser("Cabinet");
            Assert.Equal(ToolTypes.PlaceSanitary, Get.UIManager.CurrentToolType);
            // The click hits the south wall at x = 600, and that is where the cabinet's left edge
            // must land, within 15.
            view.ClickAt(new Point3D(600, 60, 1000));

            RoomObject placed = Assert.Single(room.RoomObjects);
            Assert.Equal("Cabinet", placed.SanitaryObject.Name);
            // The catalogue cabinet has two transformable parts.
            Assert.Equal(2, placed.TransformableParts.Count);
            Assert.Equal(600, placed.GetBoundingBox().MinX, 15.0);
            Assert.Equal(60, placed.GetBoundingBox().MinY, 1.0);
            // After one placement the tool falls back to Select.
            Assert.Equal(ToolTypes.Select, Get.UIManager.CurrentToolType);
            using (Bitmap picture = view.Adapter.GetBitmap(160, 120))
            {
                // Every pixel of the 160×120 render (19 200 in all) is scanned for a strong green,
                // meaning green above 150 with red and blue below 120.
                bool placingBoxLeft = Enumerable.Range(0, 160 * 120).Select(i => picture.GetPixel(i % 160, i / 160)).Any(c => c.G > 150 && c.R < 120 && c.B < 120);
                Assert.False(placingBoxLeft, "the placing tool's green box stays on screen after the object is placed");
            }

            // The object is copied from its own context menu and pasted from the floor's menu. The
            // next click on the west wall places the copy, whose left edge must be at x = 60 and
            // whose far end must be at y = 900.
            view.RightClickAt(placed.GetBoundingBox().CenterPoint, "m_menuItemCopy").PerformClick();
            view.RightClickAt(Floor, "m_menuItemPaste").PerformClick();
            view.ClickAt(new Point3D(60, 900, 1000));

            Assert.Equal(2, room.RoomObjects.Count);
            BoundingBox pasted = room.RoomObjects.Current.GetBoundingBox();
            Assert.Equal(60, pasted.MinX, 1.0);
            Assert.Equal(900, pasted.MaxY, 15.0);
            AssertNoErrors();
        }

        [Fact]
        public void AccessorySetIsAppliedToTheSanitaryObjectClicked()
        {
            ChooseInBrowser("Washbasin");
            view.ClickAt(new Point3D(2500, 60, 1000));
            RoomObject basin = Assert.Single(Get.CurRoom.RoomObjects);
            BoundingBox box = basin.GetBoundingBox();
            // The washbasin's lower edge sits at z = 850.
            Assert.Equal(850, box.MinZ, 1.0);

            ChooseInBrowser("Washbasin accessories");
            Assert.Equal(ToolTypes.PlaceAccessorySet, Get.UIManager.CurrentToolType);
            // The accessory click goes on the basin's front face (its MaxY) at the middle of its
            // width and height.
            view.ClickAt(new Point3D(box.CenterPoint.X, box.MaxY, box.CenterPoint.Z));

            // The accessory is found through its connector's parent, and it must be the only
            // object whose connector parent is the basin.
            RoomObject towelRail = Assert.Single(Get.CurRoom.RoomObjects, o => o.Connector?.Parent == basin);
            Assert.Equal(500, towelRail.Width);
            // The rail is 500 wide, and its left edge is 50 in from the basin's left edge.
            Assert.Equal(basin.GetBoundingBox().MinX + 50, towelRail.GetBoundingBox().MinX, 1.0);
            AssertNoErrors();
        }

        [Fact]
        public void WindowAndPastedDoorGoIntoTheClickedWall()
        {
            Level level = Get.CurLevel;
            Get.UIManager.SetCurrentToolType(ToolTypes.PasteWindow);
            // Asking for the paste window tool before anything has been copied must not make it
            // the current tool.
            Assert.NotEqual(ToolTypes.PasteWindow, Get.UIManager.CurrentToolType);
            Get.UIManager.SetCurrentToolType(ToolTypes.Window);
            view.ClickAt(new Point3D(2940, 700, 1500));

            Aperture window = level.Apertures.Current;
            Assert.Equal(ApertureTypes.Window, window.Type);
            // The click at x = 2940 is on Walls[1], and the window lands 200 along that wall,
            // mounted at 900.
            Assert.Same(Get.CurRoom.Walls[1], window.Owner);
            Assert.Equal(200, window.Distance, 15.0);
            Assert.Equal(900, window.MountingHeight, 1.0);

            // Copying at (1500, 60, 1000) picks up the room's existing door in the south wall, so
            // the paste creates a second door.
            view.RightClickAt(new Point3D(1500, 60, 1000), "m_menuItemCopy").PerformClick();
            view.RightClickAt(Floor, "m_menuItemPaste").PerformClick();
            view.ClickAt(new Point3D(2400, 60, 1000));

            // The count is 3: the first door, the new window and the pasted door.
            Assert.Equal(3, level.Apertures.Count);
            Aperture door = Assert.IsType<DoorAperture>(level.Apertures.Current);
            Assert.Same(Get.CurRoom.Walls[0], door.Owner);
            Assert.Equal(2000, door.Distance, 15.0);
            Assert.Equal(0, door.MountingHeight, 1.0);
            AssertNoErrors();
        }

        [Fact]
        public void DraggingTheCurrentGroupMovesItWithItsMembers()
        {
            var group = new GroupObject();
            // Two 400-wide members sit at offsets 0 and 400 in the group, so the group spans 800
            // along X.
            foreach (double x in new[] { 0.0, 400.0 })
                group.Add(new RoomObject(400, 300, 500) { Connector = new DefaultConnector(new Point3D(x, 0, 0)) { Parent = group } });
            group.Location = new Point3D(300, 60, 0);
            view.Add(group);

            // The group is first put into edit mode from its context menu; the drag then moves it
            // as one unit.
            view.RightClickAt(new Point3D(700, 210, 250), "menuItemEditGroup").PerformClick();
            view.Drag(new Point3D(700, 210, 250), new Point3D(2000, 60, 1000));

            BoundingBox box = group.GetBoundingBox();
            Assert.Equal(2000, box.MinX, 15.0);
            Assert.Equal(800, box.SizeX, 1.0);
            Assert.Equal(60, box.MinY, 1.0);
            Assert.True(group.Visible);
            AssertNoErrors();
        }

        [Fact]
        public void AGroupMadeWithTheGroupActionMovesTurnsAndIsPastedWithItsMembers()
        {
            Room room = Get.CurRoom;
            RoomObject left = view.Add(new RoomObject(400, 300, 500) { Location = new Point3D(300, 60, 0) });
            RoomObject right = view.Add(new RoomObject(400, 300, 500) { Location = new Point3D(700, 60, 0) });
            // A click on the first object selects it; the group command is then chosen from the
            // context menu at the second object.
            view.ClickAt(new Point3D(500, 360, 250));
            view.RightClickAt(new Point3D(900, 360, 250), "m_menuItemGroup").PerformClick();
            GroupObject group = Assert.Single(room.GroupObjects);
            Assert.Equal(2, group.Children.Count);

            Get.UIManager.SetCurrentToolType(ToolTypes.MoveGroup);
            view.Drag(new Point3D(700, 210, 250), new Point3D(2000, 60, 1000));
            Assert.Equal(2000, left.GetBoundingBox().MinX, 15.0);
            // The members keep their 400 spacing after the move: 2000 and 2400.
            Assert.Equal(2400, right.GetBoundingBox().MinX, 15.0);

            ToolStripItemCollection toolBar = Get.UIManager.StandardToolBar3D.ToolStrip.Items;
            // The rotate button makes the next drag turn the group instead of moving it. The move
            // button switches this back afterwards.
            toolBar["m_rotateButton"].PerformClick();
            Get.UIManager.SetCurrentToolType(ToolTypes.MoveGroup);
            Point3D centre = group.GetBoundingBox().CenterPoint;
            view.Drag(new Point3D(2100, 360, 250), new Point3D(2400, 360, 480));
            toolBar["m_moveButton"].PerformClick();
            // After the turn the X extent is no longer 800, yet the members stay 400 apart and the
            // group's centre stays put.
            Assert.NotEqual(800, group.GetBoundingBox().SizeX, 1.0);
            Assert.Equal(400, left.GetBoundingBox().CenterPoint.Distance(right.GetBoundingBox().CenterPoint), 1.0);
            Assert.Equal(0, centre.Distance(group.GetBoundingBox().CenterPoint), 1.0);

            view.RightClickAt(right.GetBoundingBox().CenterPoint, "m_menuItemCopy").PerformClick();
            view.RightClickAt(Floor, "m_menuItemPaste").PerformClick();
            view.ClickAt(new Point3D(60, 900, 1000));
            Assert.Equal(2, room.GroupObjects.Count);
            GroupObject pasted = room.GroupObjects.Current;
            // Every member of the pasted group must also be in the room's object list.
            Assert.All(pasted.Children, member => Assert.Contains(member, room.RoomObjects));
            Assert.Equal(60, pasted.GetBoundingBox().MinX, 1.0);

            // grouped with a third object and ungrouped one level, the group stays a group of the room
            RoomObject third = view.Add(new RoomObject(400, 300, 500) { Location = new Point3D(300, 60, 0) });
            // The existing group is selected through a member, then grouped with the third object,
            // which makes it a child of the new outer group.
            view.RightClickAt(left.GetBoundingBox().CenterPoint, "menuItemSelectGroup").PerformClick();
            view.RightClickAt(new Point3D(500, 360, 250), "m_menuItemGroup").PerformClick();
            Assert.Contains(group, third.Group.Children);
            view.RightClickAt(new Point3D(500, 360, 250), "m_menuItemUngroup").PerformClick();
            // Ungrouping once removes only the outer group, and the inner group stays in the room.
            Assert.Null(third.Group);
            Assert.Contains(group, room.GroupObjects);

            view.RightClickAt(left.GetBoundingBox().CenterPoint, "m_menuItemUngroup").PerformClick();
            // After ungrouping, the object's Location must equal the global position of its local
            // origin, within 1.
            Assert.Equal(0, left.Location.Distance(left.GlobalMatrix.Transform(Point3D.Zero)), 1.0);
            AssertNoErrors();
        }

        [Fact]
        public void LightAndARoomObjectWithItsLightAreDraggedToTheWall()
        {
            Light light = Get.CurLight;
            Get.UIManager.SetCurrentToolType(ToolTypes.MoveLight);
            // The light is dragged onto the south wall and must end at X = 600 and Z = 2450.
            view.Drag(new Point3D(1500, 60, 1500), SouthWall);
            Assert.Equal(600, light.Position.X, 15.0);
            Assert.Equal(2450, light.Position.Z, 1.0);

            ChooseInBrowser("Mirror with lamp");
            view.ClickAt(new Point3D(300, 60, 1200));
            RoomObject lamp = Assert.Single(Get.CurRoom.RoomObjects);
            // The lamp's light is looked up in the document's light list by its room object.
            RoomObjectLight lampLight = RoomObjectLight.GetRoomObjectLight(Get.Document.Lights, lamp);
            Get.UIManager.SetCurrentToolType(ToolTypes.MoveRoomObject);
            view.Drag(lamp.GetBoundingBox().CenterPoint, new Point3D(2000, 60, 1500));

            Assert.Equal(2000, lamp.GetBoundingBox().MinX, 15.0);
            // Moving the object carries its light along, so the light's X follows the object's
            // centre.
            Assert.Equal(lamp.GetBoundingBox().CenterPoint.X, lampLight.Position.X, 1.0);
            Assert.True(lampLight.IsEnabled);
            // The delete command is chosen 200 below the object's centre, and deleting the object
            // also removes its light from the document.
            view.RightClickAt(lamp.GetBoundingBox().CenterPoint - new Vector3D(0, 0, 200), "m_menuItemDelete").PerformClick();
            Assert.DoesNotContain(lampLight, Get.Document.Lights);

            // an object hung from the ceiling, dragged onto the west wall
            RoomObject hanging = view.Add(new RoomObject(400, 400, 1000) { Connector = new CeilingConnector(Get.CurRoom.Ceil.Face) { Location = new Point3D(1300, 1000, -1000) } });
            view.ClickAt(new Point3D(1500, 1400, 1900));
            Get.UIManager.SetCurrentToolType(ToolTypes.MoveRoomObject);
            view.Drag(new Point3D(1500, 1400, 1900), WestWall);
            Assert.Equal(60, hanging.GetBoundingBox().MinX, 1.0);
            // After the drag, the object's back is against the west wall at x = 60 and its far end
            // is at y = 700.
            Assert.Equal(700, hanging.GetBoundingBox().MaxY, 15.0);
            AssertNoErrors();
        }

        [Fact]
        public void DraggingRoundTheCurrentObjectTurnsIt()
        {
            // The cabinet is 600 × 450 × 850, standing against the south wall from x = 2000.
            RoomObject cabinet = view.Add(new RoomObject(600, 450, 850) { Connector = new DefaultConnector(new Point3D(2000, 60, 0)) });
            view.ClickAt(new Point3D(2300, 285, 425));
            Point3D centre = cabinet.GetBoundingBox().CenterPoint;

            Get.UIManager.SetCurrentToolType(ToolTypes.RotateRoomObject);
            // The drag starts at the cabinet's left edge and sweeps round. This must turn it about
            // Z while its centre stays in place.
            view.Drag(new Point3D(2000, 285, 425), new Point3D(2300, 285, 800));

            Assert.NotEqual(0, cabinet.GetRotateAngle(Vector3D.OrtZ));
            Assert.NotEqual(600, cabinet.GetBoundingBox().SizeX, 1.0);
            Assert.Equal(0, centre.Distance(cabinet.GetBoundingBox().CenterPoint), 1.0);
            Assert.False(cabinet.Hidden);

            Get.UIManager.SetCurrentToolType(ToolTypes.MoveRoomObject);
            view.Drag(centre, WestWall);
            Assert.Equal(60, cabinet.GetBoundingBox().MinX, 1.0);

            Point3D onWall = cabinet.GetBoundingBox().CenterPoint;
            ToolStripItemCollection toolBar = Get.UIManager.StandardToolBar3D.ToolStrip.Items;
            // Rotate mode is used here with the move tool: a 300 drag along the west wall turns
            // the cabinet in place, so its X extent is no longer 450.
            toolBar["m_rotateButton"].PerformClick();
            Get.UIManager.SetCurrentToolType(ToolTypes.MoveRoomObject);
            view.Drag(onWall, onWall + new Vector3D(0, 300, 0));
            toolBar["m_moveButton"].PerformClick();
            Assert.NotEqual(450, cabinet.GetBoundingBox().SizeX, 1.0);
            Assert.Equal(0, onWall.Distance(cabinet.GetBoundingBox().CenterPoint), 1.0);
            AssertNoErrors();
        }

        [Fact]
        public void DraggingTheCurrentMuralMovesIt()
        {
            Mural mural = view.Add(new StandardMural(600, 100, 1200) { Location = new Point3D(300, 60, 0) });
            // The click lands on the mural's front face at y = 60 + 100 = 160, which makes it the
            // current mural.
            view.ClickAt(new Point3D(600, 160, 600));

            Get.UIManager.SetCurrentToolType(ToolTypes.MoveMural);
            view.Drag(new Point3D(600, 160, 600), new Point3D(2000, 60, 1000));

            BoundingBox box = mural.GetBoundingBox();
            Assert.Equal(2000, box.MinX, 15.0);
            Assert.Equal(60, box.MinY, 1.0);
            Assert.True(mural.Visible);
            AssertNoErrors();
        }

        [Fact]
        public void TilingGroutAndDecorationToolsLayOnTheClickedWall()
        {
            Surface south = ((Region)view.PickAt(SouthWall)).Surface;
            TilingSchema floorSchema = Get.CurRoom.Floor.Surface.MainRegion.RegionsInHiererhy.OfType<TiledRegion>().Single().TilingSchema;
            // Selecting the floor's tile gives the tiling tool its schema; the wall must then get
            // tiles of the same width.
            view.RightClickAt(Floor, "m_menuItemSelectTile").PerformClick();

            Get.UIManager.SetCurrentToolType(ToolTypes.TilingRegion);
            view.ClickAt(SouthWall);
            TiledRegion tiled = south.MainRegion.RegionsInHiererhy.OfType<TiledRegion>().Single();
            Assert.Equal(floorSchema.MainTile.Width, tiled.TilingSchema.MainTile.Width);
            Assert.NotEmpty(tiled.TileRegions);

            tiled.TilingSchema.JointWidth = 6; // the wall's tiles laid with wider joints
            Get.UIManager.SetCurrentToolType(ToolTypes.PlaceGrout);
            view.ClickAt(SouthWall);
            // The grout tool sets the wall's joint width back to the floor's value.
            Assert.Equal(floorSchema.JointWidth, tiled.TilingSchema.JointWidth);

            Get.UIManager.SetCurrentToolType(ToolTypes.TileDecoration);
            view.ClickAt(SouthWall);
            // One decoration click adds exactly one entry to the decoration map.
            Assert.Single(tiled.DecorationMap);
            AssertNoErrors();
        }

        [Fact]
        public void ATextureChosenInTheCatalogueLiesOnTheClickedWall()
        {
            Surface west = ((Region)view.PickAt(WestWall)).Surface;
            ChooseInBrowser("Oak");
            view.ClickAt(WestWall);
            // The west wall's main region must end with exactly one textured region, and its
            // material is named Oak.
            Assert.Equal("Oak", west.MainRegion.RegionsInHiererhy.OfType<TexturedRegion>().Single().Material.Name);
            AssertNoErrors();
        }

        [Fact]
        public void CopiedTilingAndTextureArePastedOnTheClickedWall()
        {
            Surface south = ((Region)view.PickAt(SouthWall)).Surface, west = ((Region)view.PickAt(WestWall)).Surface;
            TilingSchema floorSchema = Get.CurRoom.Floor.Surface.MainRegion.RegionsInHiererhy.OfType<TiledRegion>().Single().TilingSchema;
            // The tool switches that come before the tile selection must not stop TilingRegion
            // from becoming current afterwards.
            ChooseInBrowser("Toilet");
            Get.UIManager.SetCurrentToolType(ToolTypes.PasteSanitary);
            Get.UIManager.SetCurrentToolType(ToolTypes.PasteTilingSchema);
            view.RightClickAt(Floor, "m_menuItemSelectTile").PerformClick();
            Get.UIManager.SetCurrentToolType(ToolTypes.TilingRegion);
            Assert.Equal(ToolTypes.TilingRegion, Get.UIManager.CurrentToolType);
            Get.UIManager.SetDefaultToolType();

            // The floor's tiling is copied and pasted from the south wall's menu; the click on the
            // wall then lays it.
            view.RightClickAt(Floor, "m_menuItemCopy").PerformClick();
            view.RightClickAt(SouthWall, "m_menuItemPaste").PerformClick();
            view.ClickAt(SouthWall);
            Assert.Equal(floorSchema.MainTile.Width, south.MainRegion.RegionsInHiererhy.OfType<TiledRegion>().Single().TilingSchema.MainTile.Width);

            Color westColor = ((VisibleRegion)view.PickAt(WestWall)).Material.Color;
            view.RightClickAt(WestWall, "m_menuItemCopy").PerformClick();
            // The west wall's texture is pasted from the menu at the ceiling point (1500, 400,
            // 2500). This switches the tool to PasteTexture, and the click copies the west wall's
            // colour there.
            view.RightClickAt(new Point3D(1500, 400, 2500), "m_menuItemPaste").PerformClick();
            Assert.Equal(ToolTypes.PasteTexture, Get.UIManager.CurrentToolType);
            view.ClickAt(new Point3D(1500, 400, 2500));
            Assert.Equal(westColor, ((VisibleRegion)view.PickAt(new Point3D(1500, 400, 2500))).Material.Color);
            AssertNoErrors();
        }

        [Fact]
        public void DraggingTheFloorTilesMovesTheirStartingPoint()
        {
            TiledRegion floor = Get.CurRoom.Floor.Surface.MainRegion.RegionsInHiererhy.OfType<TiledRegion>().Single();

            Get.UIManager.SetCurrentToolType(ToolTypes.MoveStartingPoint);
            view.Drag(Floor, new Point3D(1800, 500, 0));

            // The starting point is held in the surface's 2D coordinates and converted to 3D
            // before comparing.
            Point3D start = floor.Surface.TransformTo3D(floor.StartingPoint);
            Assert.Equal(1800, start.X, 15.0);
            Assert.Equal(500, start.Y, 15.0);
            Assert.Same(floor, Get.CurRegion);

            // Escape in the middle of a drag, then a click on a wall without tiles
            Point from = ViewUnderHand.PixelOf(Floor), to = ViewUnderHand.PixelOf(new Point3D(1500, 800, 0));
            view.Press(MouseButtons.Left, from.X, from.Y);
            view.Drag(MouseButtons.Left, to.X, to.Y);
            view.PressKey(Keys.Escape);
            view.Release(MouseButtons.Left, to.X, to.Y);
            Get.UIManager.SetCurrentToolType(ToolTypes.RegionSelect);
            view.ClickAt(WestWall);
            Get.UIManager.SetCurrentToolType(ToolTypes.MoveStartingPoint);
            // Clicking a wall with no tiles under this tool must raise no reports.
            view.ClickAt(WestWall);
            AssertNoErrors();
        }

        [Fact]
        public void InTheRoomAndLightWorkModesAClickSelectsARegionOrALight()
        {
            using (App.MainPritezaForm form = App.Program.CreateMainForm())
            {
                // The camera and error state are set up again after the new main form is created.
                ShowCurrentRoom();
                var lamp = new Light(new Point3D(2200, 800, 2000), Color.White, 800);
                Get.Document.Lights.Add(lamp);
                view.Add(lamp);
                // The work mode is switched through the form's toolbar combo box, just as a user
                // would.
                var workMode = (ToolStripComboBox)((ToolStrip)form.Controls["m_toolStrip"]).Items["m_workModeComboBox"];

                workMode.SelectedItem = WorkModes.Room;
                view.ClickAt(WestWall);
                Assert.Same(view.PickAt(WestWall), Get.CurRegion);
                // In room mode, the click makes the west wall's region current and marks it
                // selected.
                Assert.True(Get.CurRegion.Selected);

                workMode.SelectedItem = WorkModes.Light;
                view.ClickAt(lamp.Position);
                Assert.Same(lamp, Get.CurLight);
                AssertNoErrors();
            }
        }

        [Fact]
        public void FocusPointToolSetsTheFocusDistanceToThePointClicked()
        {
            Get.UIManager.SetCurrentToolType(ToolTypes.FocusPoint);
            view.ClickAt(SouthWall);

            // The focus offset must equal the camera's distance to the clicked south-wall point,
            // within 15.
            Assert.Equal(Get.Camera.Location.Distance(SouthWall), Get.Camera.Offset, 15.0);
            AssertNoErrors();
        }

        [Fact]
        public void ShowWallCutOutCopyAndRegionToolsActOnTheClickedElement()
        {
            Room room = Get.CurRoom;
            Get.UIManager.SetCurrentToolType(ToolTypes.ShowWall);
            view.ClickAt(WestWall);
            // Walls[3] is the west wall: clicking it hides it, and clicking the floor shows it
            // again.
            Assert.True(room.Walls[3].Hidden);
            view.ClickAt(Floor);
            Assert.False(room.Walls[3].Hidden);

            Get.UIManager.SetCurrentToolType(ToolTypes.CutOut);
            view.ClickAt(SouthWall);
            Aperture hole = Assert.IsType<Hole>(Get.CurLevel.Apertures.Current);
            // A cut-out at the south-wall point must be placed 300 along the wall and mounted at
            // 1200.
            Assert.Equal(300, hole.Distance, 15.0);
            Assert.Equal(1200, hole.MountingHeight, 15.0);

            view.Add(new RoomObject(600, 450, 850) { Location = new Point3D(2200, 60, 0) });
            Get.UIManager.SetCurrentToolType(ToolTypes.CopyObject);
            view.ClickAt(new Point3D(2500, 510, 425));
            Assert.Equal(typeof(RoomObject), Clipboard.GetObjectType());
            // Copying an object puts a RoomObject on the clipboard and switches straight to the
            // paste tool.
            Assert.Equal(ToolTypes.PasteSanitary, Get.UIManager.CurrentToolType);

            Get.UIManager.SetCurrentToolType(ToolTypes.RegionSelect);
            view.ClickAt(WestWall);
            Assert.Same(view.PickAt(WestWall), Get.CurRegion);

            Get.UIManager.SetCurrentToolType(ToolTypes.CeilingFacesEdit);
            view.ClickAt(new Point3D(1500, 400, 2500));
            Assert.IsType<RoomCeil>(Get.CurRegion.Surface.Construction);

            var patchPoint = new Point3D(2400, 60, 1500);
            var wallCovering = (Region)view.PickAt(patchPoint);
            Point2D centre = wallCovering.Surface.Project(patchPoint);
            // A 400×400 red patch is centred on the point's position in the surface's 2D
            // coordinates.
            var patch = new TexturedRegion(new RegionMaterial(new Material(Color.Red))) { Area = new Area(centre.X - 200, centre.Y - 200, 400, 400) };
            wallCovering.AddRegion(patch);
            // The construction is updated so the view can pick the new patch, which the next
            // assertion checks.
            ChangeManager.Invalidate(wallCovering.Surface.Construction, ChangeAspect.Structure);
            ChangeManager.PerformUpdate();
            Assert.Same(patch, view.PickAt(patchPoint));
            Get.UIManager.SetCurrentToolType(ToolTypes.RegionTrim);
            view.ClickAt(patchPoint);
            // Trimming removes the patch, and the wall covering is picked at that point again.
            Assert.Empty(wallCovering.Regions);
            Assert.Same(wallCovering, view.PickAt(patchPoint));
            AssertNoErrors();
        }

        [Fact]
        public void CeilingWallSizeRoomSizeAndRoomShapeToolsFollowTheDrag()
        {
            Room room = Get.CurRoom;
            Get.UIManager.SetCurrentToolType(ToolTypes.CeilingEdit);
            // Dragging the ceiling up 300 must raise the level above 2600, and every wall height
            // must follow it.
            view.Drag(SouthWall, SouthWall + new Vector3D(0, 0, 300));
            Assert.True(Get.CurLevel.Height > 2600, Get.CurLevel.Height.ToString());
            Assert.All(room.Walls, wall => Assert.Equal(Get.CurLevel.Height, wall.Height, 1.0));

            Get.UIManager.SetCurrentToolType(ToolTypes.WallSize);
            view.Drag(WestWall, WestWall + new Vector3D(0, 0, 300));
            Assert.True(room.Walls[3].Height > 2600, room.Walls[3].Height.ToString());

            double area = room.Floor.Area.CalculateArea();
            Get.UIManager.SetCurrentToolType(ToolTypes.RoomSize);
            // Dragging the west wall 300 inward moves Walls[3] and the start of Walls[0] to x =
            // 300, so the floor area shrinks.
            view.Drag(new Point3D(60, 700, 500), new Point3D(360, 700, 500));
            Assert.Equal(300, room.Walls[3].StartPoint.X, 15.0);
            Assert.Equal(300, room.Walls[0].StartPoint.X, 15.0);
            Assert.True(room.Floor.Area.CalculateArea() < area);

            Get.DocumentManager.MainDocument = Document.CreateNew();
            ShowCurrentRoom();
            room = Get.CurRoom;
            Get.UIManager.SetCurrentToolType(ToolTypes.RoomShape);
            // The new document's camera looks toward +Y and down, so it can see the floor corner
            // being dragged.
            Get.Camera.Location = new Point3D(1500, 300, 1250);
            Get.Camera.LookAt(new Vector3D(0, 1, -0.6));
            // The corner at (100, 2400) is dragged to (1067, 2009), which moves Walls[2]'s end and
            // Walls[3]'s start.
            view.Drag(new Point3D(100, 2400, 0), new Point3D(1067, 2009, 0));
            Assert.Equal(1067, room.Walls[2].EndPoint.X, 15.0);
            Assert.Equal(2009, room.Walls[3].StartPoint.Y, 15.0);
            int jointTriangles = 0;
            // Each mesh piece picked as a TiledRegion adds its index count to the total. A nonzero
            // total means the reshaped floor still has tiles.
            new Priteza.Wrapper3D.SurfaceProcessor().Process(room.Floor.Surface, null, (mesh, material, pickObject) => jointTriangles += pickObject is TiledRegion ? mesh.Indexes.Count : 0);
            Assert.NotEqual(0, jointTriangles);
            AssertNoErrors();
        }

        [Fact]
        public void WindowPlacedNearTheWallEndSnapsToItOnlyWithSnappingOn()
        {
            Level level = Get.CurLevel;
            Get.UIManager.SetCurrentToolType(ToolTypes.Window);
            view.ClickAt(SouthWall);
            // With snapping on, a window clicked at x = 600 snaps to a distance of 60.
            Assert.Equal(60, level.Apertures.Current.Distance, 1.0);

            PlacementSettings.Shared.IsSnappingEnabled = false;
            Get.UIManager.SetCurrentToolType(ToolTypes.Window);
            view.ClickAt(new Point3D(2400, 60, 1500));
            // With snapping off, the window clicked at x = 2400 stays at distance 1900.
            Assert.Equal(1900, level.Apertures.Current.Distance, 15.0);
            AssertNoErrors();
        }

        [Fact]
        public void CornerWindowReachesRoundTheCornerOfTheWall()
        {
            Level level = Get.CurLevel;
            Get.UIManager.SetCurrentToolType(ToolTypes.PlaceCornerAperture);
            view.ClickAt(new Point3D(2700, 60, 1500));
            // The count is 2 because the document already has one aperture, a door; the new corner
            // window is the current one.
            Assert.Equal(2, level.Apertures.Count);
            Assert.True(level.Apertures.Current.EnabledRightCorner);
            view.RightClickAt(new Point3D(2700, 60, 1500), "m_menuItemCopy").PerformClick();

            Get.UIManager.SetCurrentToolType(ToolTypes.PlaceAperture);
            view.ClickAt(WestWall);
            // An ordinary aperture placed on the west wall has no right corner enabled.
            Assert.False(level.Apertures.Current.EnabledRightCorner);
            Get.UIManager.SetCurrentToolType(ToolTypes.PasteWindow);
            view.ClickAt(new Point3D(2940, 1800, 1500));
            // The pasted copy near the corner keeps EnabledRightCorner.
            Assert.True(level.Apertures.Current.EnabledRightCorner);
            AssertNoErrors();
        }

        [Fact]
        public void PlaceGroupPutsTheCatalogueGroupOnTheClickedWallAndPasteACopyOfIt()
        {
            Room room = Get.CurRoom;
            ChooseInBrowser("Washbasin on cabinet");
            Assert.Equal(ToolTypes.PlaceGroup, Get.UIManager.CurrentToolType);
            view.ClickAt(new Point3D(600, 60, 1000));
            GroupObject placed = Assert.Single(room.GroupObjects);
            Assert.Equal(2, placed.RoomObjects.Count);
            // The catalogue group is 1000 tall. Its left edge lands at the clicked x = 600.
            Assert.Equal(1000, placed.GetBoundingBox().SizeZ, 1.0);
            Assert.Equal(600, placed.GetBoundingBox().MinX, 15.0);
            view.RightClickAt(placed.GetBoundingBox().CenterPoint, "m_menuItemCopy").PerformClick();
            view.RightClickAt(Floor, "m_menuItemPaste").PerformClick();
            view.ClickAt(new Point3D(60, 900, 1000));
            Assert.Equal(2, room.GroupObjects.Count);
            Assert.Equal(60, room.GroupObjects.Current.GetBoundingBox().MinX, 1.0);
            BoundingBox cabinet = placed.RoomObjects.First(o => o.Name == "Cabinet").GetBoundingBox();
            // Ungroup must be enabled in the menu opened on the cabinet's front face, 150 in from
            // its left edge.
            Assert.True(view.RightClickAt(new Point3D(cabinet.MinX + 150, cabinet.MaxY, 400), "m_menuItemUngroup").Enabled);
            AssertNoErrors();
        }

        [Fact]
        public void PlacedCabinetSnapsToItsNeighbourOnTheWall()
        {
            view.Add(new RoomObject(600, 450, 850) { Location = new Point3D(900, 60, 0) });
            ChooseInBrowser("Cabinet");
            view.ClickAt(new Point3D(340, 60, 400));
            // Clicked at x = 340, the new cabinet snaps so that its right edge touches the
            // neighbour starting at x = 900.
            Assert.Equal(900, Get.CurRoom.RoomObjects.Current.GetBoundingBox().MaxX, 1.0);
            AssertNoErrors();
        }

        [Fact]
        public void DraggingTheCurrentDoorMovesItAlongItsWall()
        {
            Level level = Get.CurLevel;
            DoorAperture door = level.Apertures.OfType<DoorAperture>().Single();
            view.ClickAt(new Point3D(1500, 60, 1000));
            Get.UIManager.SetCurrentToolType(ToolTypes.MoveAperture);
            view.Drag(new Point3D(1500, 60, 1000), new Point3D(700, 60, 1000));
            // Dragged 800 to the left along the south wall, the door must end between 250 and 310
            // along it, still at floor level and on the same wall.
            Assert.InRange(door.Distance, 250, 310);
            Assert.Equal(0, door.MountingHeight, 1.0);
            Assert.Same(Get.CurRoom.Walls[0], door.Owner);
            AssertNoErrors();
        }
    }
}
