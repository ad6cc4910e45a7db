/*
 * Tests of the 3D room view. Each test sets up a document or the main form and places the camera,
 * mostly through ViewUnderHand.LookFromRoomCentre. It then drives the view with synthetic mouse
 * events, context menu items or operations named by their signature strings, and checks picks, the
 * camera, the current wall, rendered bitmaps or an exported file. Points of the room become pixels
 * of the 800 x 600 view by projection through the current camera, so every pixel depends on where
 * the camera stood just before. Tests that switch the highlight checkbox or the 3D tiles setting
 * turn them back on in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.RoomEditor;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Apertures;
using Priteza.Datamodel.Document;
using Region = Priteza.Datamodel.Regions.Region;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Priteza.Tests
{
    public class ViewTests
    {
        /// <summary>
        /// Creates a new main document, so the out room and the camera both belong to it. The
        /// camera is placed before the view is built.
        /// </summary>
        private static ViewUnderHand NewViewFromRoomCentre(out Room room)
        {
            Get.DocumentManager.MainDocument = Document.CreateNew();
            room = Get.CurRoom;
            ViewUnderHand.LookFromRoomCentre();
            return new ViewUnderHand();
        }

        [Fact]
        public void PickAtAPixelReturnsTheWallDrawnThere()
        {
            using (ViewUnderHand view = NewViewFromRoomCentre(out Room room))
            {
                // The test expects the first wall of a new room to be the one drawn at this point.
                Wall southWall = room.Walls[0];
                Point pixel = ViewUnderHand.PixelOf(new Point3D(600, 60, 1500));

                // Pick returns an object. A wall is reported as a Region whose surface's
                // construction is the wall, hence the cast and the check on Construction.
                var region = view.Pick(pixel.X, pixel.Y, false) as Region;

                Assert.NotNull(region);
                Assert.Same(southWall, region.Surface.Construction);
            }
        }

        [Fact]
        public void DocumentChangeReachesTheView()
        {
            using (ViewUnderHand view = NewViewFromRoomCentre(out Room room))
            {
                Point pixel = ViewUnderHand.PixelOf(new Point3D(600, 300, 400));
                // The cabinet's first size runs along x from its location, 300 to 900, as the DXF
                // test below also checks. The pixel at x 600, y 300, z 400 is meant to fall on it.
                var cabinet = new RoomObject(600, 450, 850);
                cabinet.Location = new Point3D(300, 60, 0);
                room.AddElement(cabinet);
                // This is the same Invalidate and PerformUpdate sequence that ViewUnderHand.Add
                // uses, so the pick checks that the change manager carries the new element into
                // the view.
                ChangeManager.Invalidate(cabinet, ChangeAspect.Structure);
                ChangeManager.PerformUpdate();

                Assert.Same(cabinet, view.Pick(pixel.X, pixel.Y, false));
            }
        }

        [Fact]
        public void DraggingWithTheDefaultToolTurnsTheCamera()
        {
            using (ViewUnderHand view = NewViewFromRoomCentre(out Room room))
            {
                double pan = Get.Camera.Pan;
                Point3D location = Get.Camera.Location;

                // An 80-pixel drag along x only. The default tool must change the pan while the
                // location stays put.
                view.Press(MouseButtons.Left, 400, 300);
                view.Drag(MouseButtons.Left, 420, 300);
                view.Drag(MouseButtons.Left, 480, 300);
                view.Release(MouseButtons.Left, 480, 300);

                // The precision 6 compares pans rounded to six decimals, so a smaller turn counts
                // as none.
                Assert.NotEqual(pan, Get.Camera.Pan, 6);
                Assert.Equal(location, Get.Camera.Location);
            }
        }

        [Fact]
        public void ClickingAWallMakesItCurrentAndTheWallOperationsHideAndShowIt()
        {
            // The document here is whatever the main form sets up. The view is created before the
            // camera is placed.
            using (App.Program.CreateMainForm())
            using (var view = new ViewUnderHand())
            {
                Wall southWall = Get.CurRoom.Walls[0];
                ViewUnderHand.LookFromRoomCentre();
                Point pixel = ViewUnderHand.PixelOf(new Point3D(600, 60, 1500));

                view.Press(MouseButtons.Left, pixel.X, pixel.Y);
                view.Release(MouseButtons.Left, pixel.X, pixel.Y);
                Assert.Same(southWall, Get.CurWall);

                // HideWall acts on the current wall the click just set, and UnhideLastWall brings
                // back the last hidden one.
                Get.OperationManager.Execute("View3D::void HideWall()");
                Assert.True(southWall.Hidden);
                Get.OperationManager.Execute("View3D::void UnhideLastWall()");
                Assert.False(southWall.Hidden);
            }
        }

        [Fact]
        public void AClickedWallIsHighlightedOnlyWhileHighlightSelectionIsOn()
        {
            using (App.Program.CreateMainForm())
            using (var page = new ViewTabPage())
            using (var view = new ViewUnderHand())
            {
                ViewUnderHand.LookFromRoomCentre();
                var wall = new Point3D(600, 60, 1500);
                // Single throws unless exactly one checkbox with this text sits in the page's
                // first control.
                CheckBox highlight = page.Controls[0].Controls.OfType<CheckBox>().Single(box => box.Text == "Highlight selection");
                Func<Bitmap> picture = () => view.Adapter.GetBitmap(160, 120);
                // Compares two 160 x 120 bitmaps pixel by pixel: index i maps to column i % 160
                // and row i / 160, so i = 161 is column 1, row 1.
                Func<Bitmap, Bitmap, bool> same = (a, b) => Enumerable.Range(0, 160 * 120).All(i => a.GetPixel(i % 160, i / 160) == b.GetPixel(i % 160, i / 160));
                Bitmap plain = picture();

                view.ClickAt(wall);
                Assert.False(same(plain, picture()), "the clicked wall is highlighted");

                // The box is switched off inside the try so that the finally restores it even when
                // an assertion fails.
                highlight.Checked = false;
                try
                {
                    Assert.True(same(plain, picture()), "switching highlight selection off takes the highlight away");
                    view.ClickAt(wall);
                    Assert.True(same(plain, picture()), "a click with highlight selection off highlights nothing");
                }
                finally
                {
                    highlight.Checked = true;
                }
            }
        }

        [Fact]
        public void TheOperation3DTilesLaysTheFloorTilesOutOfTheFloorOrFlatOnIt()
        {
            using (App.Program.CreateMainForm())
            using (var view = new ViewUnderHand())
            {
                ViewUnderHand.LookFromRoomCentre();
                Point pixel = ViewUnderHand.PixelOf(new Point3D(1500, 500, 0));
                try
                {
                    // Each pick returns the hit point at the same floor pixel. With 3D tiles off
                    // the hit is expected at height 0, and with them on 8 above.
                    Get.OperationManager.Execute("void Set3DTiles(bool use3DTiles)", false);
                    Assert.True(view.Pick(pixel.X, pixel.Y, false, out Point3D flat));
                    Get.OperationManager.Execute("void Set3DTiles(bool use3DTiles)", true);
                    Assert.True(view.Pick(pixel.X, pixel.Y, false, out Point3D raised));

                    Assert.IsType<Priteza.Datamodel.Regions.TileRegion>(view.Pick(pixel.X, pixel.Y, false));
                    Assert.Equal(0, flat.Z, 3);
                    Assert.Equal(8, raised.Z, 3);
                }
                finally
                {
                    // Restored through the setting itself, whatever state the operations left.
                    Get.PritezaSettings.Use3DTiles = true;
                }
            }
        }

        [Fact]
        public void ConvertToTechnicalOnATileOfTheFloorConvertsTheFloorsTiledRegion()
        {
            using (App.Program.CreateMainForm())
            using (var view = new ViewUnderHand())
            {
                ToolTests.ShowCurrentRoom();
                // The floor's main region is captured before the conversion. Afterwards it must
                // hold exactly one child region, the technical one.
                Region floor = Get.CurRoom.Floor.Surface.MainRegion;

                // RightClickAt hides the view during the click, prepares the context menu by
                // reflection and returns the named item, whose click performs the conversion.
                view.RightClickAt(new Point3D(1500, 400, 0), "m_menuItemConvertRegionToPlumbing").PerformClick();

                var technical = Assert.IsType<Priteza.Datamodel.Regions.TechnicalRegion>(floor.Regions.Single());
                Assert.Equal(Priteza.Datamodel.Regions.TechnicalRegionTypes.Plumbing, technical.TechnicalType);
            }
        }

        [Fact]
        public void ExportingOneObjectToDxfWritesOnlyThatObject()
        {
            using (App.Program.CreateMainForm())
            {
                var cabinet = new RoomObject(600, 450, 850);
                cabinet.Location = new Point3D(300, 60, 0);
                Get.CurRoom.AddElement(cabinet);
                // GetTempFileName creates an empty file, which the export then fills.
                string file = Path.GetTempFileName();

                Get.OperationManager.Execute("void ExportToDXF3D(string filename, GroupObject group)", file, cabinet);

                string[] lines = File.ReadAllLines(file);
                var xs = new List<double>();
                // In DXF, group codes 10 to 13 are followed on the next line by an x coordinate.
                // The bound i + 1 < Length keeps that next line inside the array.
                for (int i = 0; i + 1 < lines.Length; i++)
                {
                    if (new[] { "10", "11", "12", "13" }.Contains(lines[i].Trim()))
                        xs.Add(double.Parse(lines[i + 1], CultureInfo.InvariantCulture));
                }
                Assert.NotEmpty(xs);
                // With the cabinet spanning x 300 to 900, extremes within one unit of those show
                // that no other object reaching beyond them was written.
                Assert.InRange(xs.Min(), 299, 301);
                Assert.InRange(xs.Max(), 899, 901);
            }
        }

        [Fact]
        public void MovingADoorInItsConstructorMovesItsHoleInTheWall()
        {
            using (App.Program.CreateMainForm())
            using (var view = new ViewUnderHand())
            {
                ViewUnderHand.LookFromRoomCentre();
                // Single requires the level to hold exactly one door.
                var door = Get.CurLevel.Apertures.OfType<DoorAperture>().Single();
                BoundingBox box = door.GetBoundingBox();
                // Both points are 1000 high on the door's max y side. The old place lies 150
                // inside the door's x range, and the new one lies 150 past its max x, where the
                // door lands after moving 500.
                Point oldPlace = ViewUnderHand.PixelOf(new Point3D(box.MinX + 150, box.MaxY, 1000));
                Point newPlace = ViewUnderHand.PixelOf(new Point3D(box.MaxX + 150, box.MaxY, 1000));
                // The timer ticks on the UI message loop, so it can find the properties dialog
                // that the menu click below opens, edit it and accept it, after which the click
                // returns.
                var edit = new Timer { Interval = 100 };
                edit.Tick += (sender, e) =>
                {
                    // Stopped first so that no second tick fires while the dialog is being
                    // handled.
                    edit.Stop();
                    PropertiesDialog dialog = Application.OpenForms.OfType<PropertiesDialog>().Single();
                    var grid = (PropertyGrid)dialog.Controls.Find("m_propertyGrid", true).Single();
                    // Distance is set through the type descriptor of the grid's selected object,
                    // 500 beyond its current value.
                    System.ComponentModel.TypeDescriptor.GetProperties(grid.SelectedObject)["Distance"].SetValue(grid.SelectedObject, door.Distance + 500);
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                edit.Start();

                view.RightClickAt(new Point3D(box.MinX + 150, box.MaxY, 1000), "m_menuItemProperties").PerformClick();

                // After accepting, the wall shows at the old place while the hole has moved to the
                // new place.
                Assert.IsAssignableFrom<Region>(view.Pick(oldPlace.X, oldPlace.Y, false));
                Assert.IsNotAssignableFrom<Region>(view.Pick(newPlace.X, newPlace.Y, false));
            }
        }
    }
}
