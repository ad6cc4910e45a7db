/*
 * Drives features of the running application end to end: publishing a picture, context menu
 * commands on picked objects and walls, operations that set the environment or render bitmaps, the
 * viewpoint tour and the save picture dialog. Most tests create a main form, and many add a
 * ViewUnderHand to click into. Dialogs that the code under test opens modally are answered through
 * WhenShown. WhenShown must be armed before the call that opens the dialog, because that call
 * returns only after the dialog closes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App;
using App.Encoding;
using App.RoomEditor;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Lights;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Skin;
using Priteza.Framework.UI;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Xunit;

namespace Priteza.Tests
{
    public class JobTests
    {
        // Runs the action on the first open form of the type that is ready, from a timer, while a modal loop waits.
        private static void WhenShown<T>(Func<T, bool> ready, Action<T> act) where T : Form
        {
            // Polls every 50 ms; the ticks run on the UI thread through whatever message loop is
            // running, a modal dialog's included.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(ready);
                if (form == null)
                    return;
                // Stopped before act runs, so act can open a modal dialog of its own without this
                // timer firing again.
                timer.Stop();
                act(form);
            };
            timer.Start();
        }

        // The Advanced page of the function panels (animations, pictures) in a shown window, as the user sees it; the
        // module's own page belongs to the first main window a test run creates.
        private static Form ShowAdvancedPage(out AdvancedTabPage page)
        {
            var host = new Form { ClientSize = new Size(300, 600) };
            // The page fills the host, and the caller disposes the returned form to close it.
            host.Controls.Add(page = new AdvancedTabPage { Dock = DockStyle.Fill });
            host.Show();
            return host;
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants; Single throws when the name matches no control or more
            // than one.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static void CloseMessageBox()
        {
            // Closes the first open form whose caption is the message box caption, once one
            // appears.
            WhenShown<Form>(f => f.Text == PritezaMessageBox.Caption, f => f.Close());
        }

        [Fact]
        public void PublishingAnUltraFrameLeavesThePictureInTheUploadFolder()
        {
            using (Program.CreateMainForm())
            {
                string folder = Get.PritezaSettings.OnlineUploadFolder;
                // Files already in the upload folder are recorded, so the new picture is the only
                // extra file afterwards.
                string[] before = Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
                // Waits until the publish button is visible; the message box closer is armed
                // before the click, so a message box shown while publishing does not block the
                // test.
                WhenShown<TakeUltraFrameDialog>(d => d.Controls.Find("m_buttonPublishToPriteza360", true).Single().Visible, dialog =>
                {
                    CloseMessageBox();
                    ((Button)dialog.Controls.Find("m_buttonPublishToPriteza360", true).Single()).PerformClick();
                    dialog.Close();
                });

                // The operation opens the dialog modally, so the handler above runs inside this
                // call.
                Get.OperationManager.Execute("View3D::void TakeUltraFrame()");

                // Single fails if publishing left no new file or more than one.
                string picture = Directory.GetFiles(folder).Except(before).Single();
                Assert.EndsWith("_UltraFrame.jpg", picture);
                using (Image image = Image.FromFile(picture))
                    Assert.True(image.Width > 100);
                File.Delete(picture);

                // Opened once more, the dialog still follows the skin's theme with one handler.
                WhenShown<TakeUltraFrameDialog>(d => d.Visible, dialog => dialog.Close());
                Get.OperationManager.Execute("View3D::void TakeUltraFrame()");
                // Reads the skin manager's private event field by reflection; after the dialog has
                // been opened twice, exactly one of its handlers may belong to a
                // TakeUltraFrameDialog.
                var themeChanged = (Delegate)typeof(SkinManager).GetField("SkinThemeChanged", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get.SkinManager);
                Assert.Single(themeChanged.GetInvocationList(), handler => handler.Target is TakeUltraFrameDialog);
            }
        }

        [Fact]
        public void MirrorXOfTheContextMenuFlipsThePickedObject()
        {
            using (Program.CreateMainForm())
            using (var view = new ViewUnderHand())
            {
                ViewUnderHand.LookFromRoomCentre();
                // A 600 × 450 × 850 cabinet placed at (300, 60, 0); the right-click below at (600,
                // 300, 400) is aimed at it.
                RoomObject cabinet = view.Add(new RoomObject(600, 450, 850) { Location = new Point3D(300, 60, 0) });

                view.RightClickAt(new Point3D(600, 300, 400), "m_menuItemMirrorX").PerformClick();

                // Mirror X must add exactly one flip step along the X axis.
                RotateFlipStep flip = Assert.Single(cabinet.RotateFlipSteps);
                Assert.Equal(RotateFlipStepType.Flip, flip.StepType);
                Assert.Equal(Vector3D.OrtX, flip.Vector);
            }
        }

        [Fact]
        public void ConvertToPlumbingOfTheContextMenuMakesThePickedWallRegionTechnical()
        {
            using (Program.CreateMainForm())
            using (var view = new ViewUnderHand())
            {
                ViewUnderHand.LookFromRoomCentre();
                Wall southWall = Get.CurRoom.Walls[0];

                // The clicked point at Y = 60 lies on the first wall of the room.
                view.RightClickAt(new Point3D(600, 60, 1500), "m_menuItemConvertRegionToPlumbing").PerformClick();

                var technical = Get.CurRoom.CurrentRegion as TechnicalRegion;
                // The ?. makes a region of another type fail on this assert rather than with a
                // null reference.
                Assert.Equal(TechnicalRegionTypes.Plumbing, technical?.TechnicalType);
                // The new region's surface must belong to the wall that was clicked.
                Assert.Same(southWall, technical.Surface.Construction);
            }
        }

        [Fact]
        public void SetEnvironmentOperationGivesTheDocumentTheSky()
        {
            using (Program.CreateMainForm())
            {
                var sky = new Sky();

                // The sky is passed as the operation's argument and must become the document's
                // sky.
                Get.OperationManager.Execute("View3D.Controls::void SetEnvironment()", sky);

                Assert.Same(sky, Get.Document.Sky);
            }
        }

        [Fact]
        public void NormalMapOfATileTiltsOnlyItsChamferAndThePanoramaPreviewHasItsSize()
        {
            using (Program.CreateMainForm())
            {
                // Asks for a 100 by 50 map, with 10.0 as the chamfer argument.
                var map = (Bitmap)Get.OperationManager.Execute("View3D::Bitmap GenerateNormalMapWithChamfer(SizeF, double, SizeF, Area)",
                    new SizeF(100, 50), 10.0, new SizeF(0, 0), null);

                Assert.Equal(new Size(100, 50), map.Size);
                // The centre pixel must be (128,128,255), the colour of a flat normal.
                Assert.Equal(Color.FromArgb(128, 128, 255), map.GetPixel(50, 25));
                // The left and right edges must tilt red in opposite directions, and the top and
                // bottom edges must tilt green in opposite directions.
                Assert.True(map.GetPixel(1, 25).R < 100 && map.GetPixel(98, 25).R > 156);
                Assert.True(map.GetPixel(50, 1).G > 156 && map.GetPixel(50, 48).G < 100);

                // The same preview is rendered once at tilt −89 and once at 89, and their centre
                // pixels must differ.
                var down = (Bitmap)Get.OperationManager.Execute("View3D::Bitmap CreatePanoramaPreview(int width, int height, float tilt, float pan, float fov, RenderQuality renderQuality)",
                    64, 48, -89f, 0f, 60f, null);
                var up = (Bitmap)Get.OperationManager.Execute("View3D::Bitmap CreatePanoramaPreview(int width, int height, float tilt, float pan, float fov, RenderQuality renderQuality)",
                    64, 48, 89f, 0f, 60f, null);
                Assert.Equal(new Size(64, 48), down.Size);
                Assert.NotEqual(down.GetPixel(32, 24), up.GetPixel(32, 24));
            }
        }

        [Fact]
        public void ViewpointTourPlaysPausesStepsAndStopsFromTheAdvancedPage()
        {
            using (Program.CreateMainForm())
            using (ShowAdvancedPage(out AdvancedTabPage page))
            {
                // Finds a button by its text among the children of the page's first control;
                // Single fails if no button has that text.
                Action<string> press = text => page.Controls[0].Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
                press("Viewpoint tour: play");
                Assert.True(page.Tour.IsAnimating);
                press("Pause / resume");
                Assert.True(page.Tour.IsPaused);

                // While paused, Next must move to another viewpoint and put the camera at that
                // viewpoint's location, and Previous must return the very first one.
                Viewpoint first = page.Tour.GetCurrentViewpoint();
                press("Next viewpoint");
                Viewpoint second = page.Tour.GetCurrentViewpoint();
                Assert.NotSame(first, second);
                Assert.True(Get.Camera.Location.Distance(second.Location) < 1e-6);
                press("Previous viewpoint");
                Assert.Same(first, page.Tour.GetCurrentViewpoint());

                press("Stop");
                Assert.False(page.Tour.IsAnimating);
            }
        }

        [Fact]
        public void SavePictureDialogSavesThePictureWithTheWatermarkConfiguredInItsForm()
        {
            using (Program.CreateMainForm())
            using (ShowAdvancedPage(out AdvancedTabPage page))
            {
                // A new temp folder holds the watermark picture and the saved shot.
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "priteza-test-" + Path.GetRandomFileName())).FullName;
                string mark = Path.Combine(folder, "mark.png"), shot = Path.Combine(folder, "shot.png");
                using (var red = new Bitmap(40, 40))
                {
                    using (Graphics g = Graphics.FromImage(red))
                        g.Clear(Color.Red);
                    red.Save(mark);
                }
                // Starts as true so the assert fails if the dialog handler never runs.
                bool centreChecked = true;
                WhenShown<SavePictureForm>(f => f.Visible, dialog =>
                {
                    // A space typed into the file name box (the key-down message the box gets) leaves the chosen viewpoint
                    // as it was checked.
                    var viewpoints = Find<CheckedListBox>(dialog, "m_checkedListBoxViewpoints");
                    viewpoints.SelectedIndex = 1;
                    TextBox name = Find<TextBox>(dialog, "m_textBoxFileName");
                    name.Focus();
                    // The key-down is handed straight to the text box's WndProc by reflection, as
                    // if it had been typed; item 1 must still be unchecked afterwards.
                    var space = Message.Create(name.Handle, 0x100, (IntPtr)Keys.Space, IntPtr.Zero);
                    typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(name, new object[] { space });
                    centreChecked = viewpoints.GetItemChecked(1);
                    // With m_radioButtonRes4 and PNG chosen, the test expects a 1280 × 720 file.
                    Find<RadioButton>(dialog, "m_radioButtonRes4").Checked = true;
                    Find<RadioButton>(dialog, "m_radioButtonTypePng").Checked = true;
                    Find<TextBox>(dialog, "m_textBoxFileName").Text = shot;
                    Find<CheckBox>(dialog, "m_checkBoxAddWatermark").Checked = true;
                    // The watermark form opens modally from the configure button, so its handler
                    // is armed before the click. The handler puts the 40 pixel red mark at the
                    // bottom right, with no offset, scale 20 and no transparency.
                    WhenShown<PictureWatermarkForm>(f => f.Visible, form =>
                    {
                        Find<CheckBox>(form, "m_checkBoxAdd").Checked = true;
                        Find<TextBox>(form, "m_textBoxFile").Text = mark;
                        Find<ComboBox>(form, "m_comboBoxPosition").SelectedItem = ContentAlignment.BottomRight;
                        Find<NumericUpDown>(form, "m_numericOffsetX").Value = 0;
                        Find<NumericUpDown>(form, "m_numericOffsetY").Value = 0;
                        Find<NumericUpDown>(form, "m_numericScale").Value = 20;
                        Find<NumericUpDown>(form, "m_numericTransparency").Value = 0;
                        Find<Button>(form, "m_buttonOk").PerformClick();
                    });
                    Find<Button>(dialog, "m_buttonConfigureWatermark").PerformClick();
                    Find<Button>(dialog, "m_buttonSavePicture").PerformClick();
                    // Closes any window captioned with the saved file's name that the save leaves
                    // open.
                    foreach (Form shown in Application.OpenForms.OfType<Form>().Where(f => f.Text == "shot.png").ToArray())
                        shown.Close();
                    Find<CheckBox>(dialog, "m_checkBoxAddWatermark").Checked = false;
                    dialog.Close();
                });

                page.Controls[0].Controls.OfType<Button>().Single(b => b.Text == "Save picture...").PerformClick();

                Assert.False(centreChecked);
                using (var picture = new Bitmap(shot))
                {
                    Assert.Equal(new Size(1280, 720), picture.Size);
                    Func<Color, bool> red = c => c.R > 200 && c.G < 64 && c.B < 64;
                    // The pixel 3 in from the bottom right corner must be red from the mark, and
                    // the top left corner, far from the mark, must not be.
                    Assert.True(red(picture.GetPixel(picture.Width - 3, picture.Height - 3)));
                    Assert.False(red(picture.GetPixel(2, 2)));
                }
            }
        }

        [Fact]
        public void ObjectSettingsOfTheContextMenuMapsTheTextureOfThePickedObjectAsTheMappingDialogSays()
        {
            using (Program.CreateMainForm())
            using (var view = new ViewUnderHand())
            {
                ViewUnderHand.LookFromRoomCentre();
                // A 600 × 450 × 850 box model, placed below as a cabinet.
                var model = new MaterialObejct3D(new Material(), GeometryBuilder.BuildBox(new BoundingBox(600, 450, 850), true, false));
                RoomObject cabinet = view.Add(new RoomObject(model) { Location = new Point3D(300, 60, 0) });
                // The face sets are collected before the click and their texture coordinates saved
                // as text, so the test expects the mapping to change these same face sets in
                // place.
                var faces = new System.Collections.Generic.List<IndexedFaceSet>();
                cabinet.Object3D.ForeachMaterialObject<object>((part, unused) => faces.Add((IndexedFaceSet)part.Geometry), null);
                string before = string.Join(" ", faces.SelectMany(f => f.TextureCoords).Select(t => t.X + "," + t.Y));
                WhenShown<TextureBoxMappingDialog>(f => f.Visible, dialog =>
                {
                    // Moves the texture 100 in X and confirms the dialog.
                    Find<NumericUpDown>(dialog, "m_numericTranslationX").Value = 100;
                    Find<Button>(dialog, "m_buttonOk").PerformClick();
                });

                view.RightClickAt(new Point3D(600, 300, 400), "menuItemObjectSettings").PerformClick();

                Assert.NotEmpty(faces);
                Assert.NotEqual(before, string.Join(" ", faces.SelectMany(f => f.TextureCoords).Select(t => t.X + "," + t.Y)));
            }
        }
    }
}
