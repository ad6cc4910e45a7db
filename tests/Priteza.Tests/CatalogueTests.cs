/*
 * Drives the shared main window the way a user would, to check catalogue placement. Choosing an
 * entry in the browser sets the current tool, and a click in the view places the object. The test
 * then checks the room's contents, the tool, the object's animation and the basket browser's
 * lists. Dialogs that open modally are answered from a Windows Forms timer started before the call
 * that opens them, because that call does not return until the dialog closes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using App;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.SanitaryObjects;
using Priteza.Framework;
using Priteza.Framework.UI.Tools;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Priteza.Tests
{
    /// <summary>
    /// xUnit builds one MainWindow for the whole class and a new instance of this class for each
    /// test, so the tools object is new for every test while the window and its view are shared.
    /// </summary>
    public class CatalogueTests : IClassFixture<ToolTests.MainWindow>, IDisposable
    {
        private readonly ViewUnderHand view;
        private readonly ToolTests tools;

        public CatalogueTests(ToolTests.MainWindow window)
        {
            view = window.View;
            tools = new ToolTests(window);
        }

        public void Dispose()
        {
            // Runs after every test and releases the ToolTests made in the constructor.
            tools.Dispose();
        }

        [Fact]
        public void ShowerPanelAndShowerDrainFromTheBrowserLandWhereClicked()
        {
            // Choosing the entry must switch the current tool to shower panel placement before any
            // click places something.
            ToolTests.ChooseInBrowser("Shower panel group");
            Assert.Equal(ToolTypes.PlaceShowerPanel, Get.UIManager.CurrentToolType);
            view.ClickAt(new Point3D(1500, 60, 1500));
            GroupObject panel = Assert.Single(Get.CurRoom.GroupObjects);
            Assert.Equal(SanitarySubCategoryTypes.Shower, panel.RoomObjects.Single().SanitaryObject.GetObjectType().SubCategory);
            // The panel's centre must lie within 130 of the clicked X of 1500.
            Assert.Equal(1500, panel.GetBoundingBox().CenterPoint.X, 130.0);

            // A drain is placed with the generic group tool rather than the panel tool, and the
            // click at Z = 0 is on the floor; only the count of drain groups is checked.
            ToolTests.ChooseInBrowser("Shower drain");
            Assert.Equal(ToolTypes.PlaceGroup, Get.UIManager.CurrentToolType);
            view.ClickAt(new Point3D(1500, 400, 0));
            Assert.Single(Get.CurRoom.GroupObjects.OfType<ShowerDrainGroup>());
        }

        [Fact]
        public void TheCataloguesCabinetOpensItsDoorAndDrawerWhenAnimated()
        {
            // This test uses its own main form, which is disposed at the end of the block.
            using (Program.CreateMainForm())
            {
                ToolTests.ShowCurrentRoom();
                ToolTests.ChooseInBrowser("Cabinet");
                view.ClickAt(new Point3D(600, 60, 1000));
                RoomObject cabinet = Assert.Single(Get.CurRoom.RoomObjects);

                // The operation is looked up by its full signature text and starts the animation
                // of the placed cabinet.
                Get.OperationManager.Execute("void AnimateElement(RoomElement roomElement)", cabinet);
                var door = cabinet.TransformableParts.OfType<RotatableRoomObjectGeometry>().Single();
                var drawer = cabinet.TransformableParts.OfType<TranslatalbeRoomObjectGeometry>().Single();
                var clock = System.Diagnostics.Stopwatch.StartNew();
                // Waits until the door reaches its maximum angle and the drawer has slid 280. It
                // pumps Windows messages so the animation's timer ticks run on this thread, and
                // after 15 seconds it stops waiting so the asserts below fail instead of the test
                // hanging.
                while ((door.Angle < door.MaxAngle || drawer.Shift < 280) && clock.ElapsedMilliseconds < 15000)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                // The door's final angle must be a quarter turn, compared to 9 decimal places.
                Assert.Equal(Math.PI / 2, door.Angle, 9);
                Assert.Equal(280, drawer.Shift, 9); // the upper level opens to 80 %
                // The door geometry is measured through its current matrix, so the box shows where
                // the turned leaf now stands.
                Assert.True(door.Geometry.CalculateBoundingBox(door.GetMatrix()).MaxY > 700, "the door turns out to the front");
            }
        }

        [Fact]
        public void ShowObjectInBrowserListsOnlyThatProductAndItemVariationsTheProductsOfItsSeries()
        {
            // Initialises the controls module's resources before the basket browser is opened.
            new PritezaControlsModule().ResourceInitCompleted();
            Get.OperationManager.Execute("void ShowBaksetBrowser(object)");
            // The newest BasketBrowser is taken; unfiltered, its product list must have one row
            // for each catalogue entry.
            BasketBrowser all = Application.OpenForms.OfType<BasketBrowser>().Last();
            Assert.Equal(ProductCatalogue.Instance.Entries.Count, ((ListBox)all.Controls.Find("m_listBoxProducts", true).Single()).Items.Count);
            all.Close();

            ToolTests.ChooseInBrowser("Washbasin");
            view.ClickAt(new Point3D(600, 60, 1000));
            Point3D washbasin = Assert.Single(Get.CurRoom.RoomObjects).GetBoundingBox().CenterPoint;
            // Right-clicks the placed washbasin, picks the named context menu item, and returns
            // the rows listed by the browser that then opens, closing that browser afterwards.
            Func<string, object[]> browserListAfter = item =>
            {
                view.RightClickAt(washbasin, item).PerformClick();
                BasketBrowser browser = Application.OpenForms.OfType<BasketBrowser>().Last();
                object[] listed = ((ListBox)browser.Controls.Find("m_listBoxProducts", true).Single()).Items.Cast<object>().ToArray();
                browser.Close();
                return listed;
            };
            // Show object must list just one row, and it must be the very catalogue instance named
            // Washbasin.
            Assert.Same(ProductCatalogue.Instance.Entries.First(e => (e as RoomObject)?.Name == "Washbasin"), Assert.Single(browserListAfter("m_menuItemShowObjectInDatabase")));
            // Show variations must list every RoomObject entry of the catalogue, in catalogue
            // order.
            Assert.Equal(ProductCatalogue.Instance.Entries.OfType<RoomObject>(), browserListAfter("m_menuItemShowVariationsOfObject"));
        }

        [Fact]
        public void AnAvatarAddedBesideTheWallHungWashbasinStandsOnTheFloor()
        {
            ToolTests.ChooseInBrowser("Washbasin");
            view.ClickAt(new Point3D(600, 60, 1000));
            view.RightClickAt(Assert.Single(Get.CurRoom.RoomObjects).GetBoundingBox().CenterPoint, "menuItemAddAvatar").PerformClick();
            // The avatar's lowest point must be within 1 of height 0, even though the washbasin
            // beside it hangs on the wall.
            Assert.Equal(0, Get.CurRoom.RoomObjects.OfType<Billboard>().Single().GetBoundingBox().MinZ, 1.0);
        }

        [Fact]
        public void AWrzImportedFromTheFileMenuIsPlacedWithAClick()
        {
            // A random temp name keeps runs apart; the .wrz extension marks the gzip-compressed
            // model written below.
            string file = Path.Combine(Path.GetTempPath(), "priteza-test-" + Path.GetRandomFileName() + ".wrz");
            byte[] model = File.ReadAllBytes(Path.Combine(Get.PritezaSettings.PritezaDataPath, "Catalogue", "Toilet.wrl"));
            // The nested using disposes the gzip stream before the file stream, which flushes the
            // compressed data before the file closes.
            using (FileStream stream = File.Create(file))
            using (var gzip = new GZipStream(stream, CompressionMode.Compress))
                gzip.Write(model, 0, model.Length);
            using (MainPritezaForm form = Program.CreateMainForm())
            {
                ToolTests.ShowCurrentRoom();
                var fileMenu = (ToolStripMenuItem)form.MainMenuStrip.Items["m_fileMenuItem"];
                // The import menu item opens its dialog modally and returns only when the dialog
                // closes, so this timer, started first, fills the dialog in from inside that modal
                // loop.
                var accept = new Timer { Interval = 100 };
                accept.Tick += (sender, e) =>
                {
                    // Stops at once so the tick runs only once, even if the steps below take
                    // longer than the interval.
                    accept.Stop();
                    Form dialog = Application.OpenForms.Cast<Form>().Single(f => f.Name == "ImportDialog");
                    var fileName = (TextBox)dialog.Controls.Find("m_textBoxFileName", true).Single();
                    fileName.Text = file;
                    fileName.Select();
                    // Passes a Return key-down message through the file name box's pre-processing
                    // before the accept button is clicked.
                    Message enter = Message.Create(fileName.Handle, 0x100, (IntPtr)Keys.Return, IntPtr.Zero);
                    fileName.PreProcessMessage(ref enter);
                    dialog.AcceptButton.PerformClick();
                    // If accepting left the dialog open, it is closed here so the modal call below
                    // can return.
                    if (dialog.Visible)
                        dialog.Close();
                };
                accept.Start();
                fileMenu.DropDownItems["m_importMenuItem"].PerformClick();
            }
            // The tool chosen by the import outlives the disposed form, so the imported model
            // waits to be placed with a click.
            Assert.Equal(ToolTypes.PlaceSanitary, Get.UIManager.CurrentToolType);

            // The click is at floor height; the checks below allow the toilet's box to start up to
            // 20 past the clicked Y.
            view.ClickAt(new Point3D(1500, 800, 0));
            RoomObject toilet = Assert.Single(Get.CurRoom.RoomObjects);
            // The toilet model must come in 380 wide, within 1.
            Assert.Equal(380, toilet.Width, 1.0);
            BoundingBox box = toilet.GetBoundingBox();
            Assert.Equal(0, box.MinZ, 1.0);
            Assert.InRange(1500, box.MinX, box.MaxX);
            Assert.InRange(800, box.MinY - 20, box.MaxY);
        }
    }
}
