/*
 * Runs the 3D view's output and animation features end to end through a freshly created main form.
 * The features covered are viewpoint jumps, ray picking, picture and bitmap export, cubic
 * panoramas, viewer archives, camera flights, movies, thumbnails, material avatars and material
 * selection geometry. Most tests reach the application through Get and call operations by their
 * signature string on Get.OperationManager. They then check the camera, the settings or the files
 * produced. A test that opens a modal dialog arms a WinForms Timer before the blocking call, so
 * its Tick runs inside the dialog's message loop and can drive the dialog's controls. Shared
 * settings and the user settings file are saved first and put back in finally blocks, so later
 * tests start from the same state.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using App;
using App.Encoding;
using App.Materials;
using App.Movies;
using App.RoomEditor;
using FFMPEG_Wrapper;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Viewpoints;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Framework.Materials.Selection;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza3D.Exporter;
using Xunit;
using Region = Priteza.Datamodel.Regions.Region;

namespace Priteza.Tests
{
    /// <summary>
    /// Each test builds its own main form in a using block, so the form is disposed even when an
    /// assertion fails.
    /// </summary>
    public class OutputAndAnimationTests
    {
        /// <summary>
        /// Runs the message loop in 10 ms steps until done returns true or the limit in
        /// milliseconds has passed. It returns nothing, so the caller checks the outcome with its
        /// own assertion. Passing () =&gt; false makes it a plain wait that still lets timers and
        /// animation ticks run: 150 ms is about 15 rounds.
        /// </summary>
        private static void PumpUntil(Func<bool> done, int milliseconds)
        {
            var clock = Stopwatch.StartNew();
            // done is checked before the clock, so a condition that already holds returns at once
            // without pumping.
            while (!done() && clock.ElapsedMilliseconds < milliseconds)
            {
                // DoEvents lets Timer ticks and animation frames on this thread fire; a bare Sleep
                // would hold them back for the whole wait.
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        // The number of colours in a picture (sampled every 4 pixels): more than one when it shows something.
        private static int Colours(Bitmap picture)
        {
            // Distinct ARGB values are counted. A 160×120 picture gives 40×30 = 1200 samples, so
            // the result can never be above 1200.
            var colours = new System.Collections.Generic.HashSet<int>();
            for (int x = 0; x < picture.Width; x += 4)
                for (int y = 0; y < picture.Height; y += 4)
                    colours.Add(picture.GetPixel(x, y).ToArgb());
            return colours.Count;
        }

        [Fact]
        public void ViewPageJumpsToAViewpointAndItsCheckBoxesSwitchTheSettings()
        {
            using (Program.CreateMainForm())
            using (var page = new ViewTabPage())
            {
                // Find with searchAll true also looks in nested controls, and Single throws when
                // the name is missing or found twice.
                var list = (ListBox)page.Controls.Find("m_listViewpoints", true).Single();
                Viewpoint top = list.Items.OfType<TopViewpoint>().Single();
                list.SelectedItem = top;
                Assert.Equal(top.Location, Get.Camera.Location);
                // The tilt is a floating value, so it is compared to 9 decimal places rather than
                // exactly.
                Assert.Equal(top.Tilt, Get.Camera.Tilt, 9);

                // The check box is found by its caption among the first child control's controls,
                // not by name.
                CheckBox tiles = page.Controls[0].Controls.OfType<CheckBox>().Single(c => c.Text == "3D tiles");
                bool use3DTiles = Get.PritezaSettings.Use3DTiles;
                tiles.Checked = !use3DTiles;
                Assert.Equal(!use3DTiles, Get.PritezaSettings.Use3DTiles);
                // The operation puts the setting back to its first value, and the box must follow
                // it, so the box and the setting stay in step in both directions.
                Get.OperationManager.Execute("void Set3DTiles(bool use3DTiles)", use3DTiles);
                Assert.Equal(use3DTiles, tiles.Checked);

                top.Description = "renamed";
                // The translate operation replaces the description set on the line above with
                // TopViewpoint.DEFAULT_NAME.
                Get.OperationManager.Execute("View3D.Controls::void TranslateDocumentViewpointNames()");
                Assert.Equal(TopViewpoint.DEFAULT_NAME, top.Description);
            }
        }

        [Fact]
        public void CeilingVisibilityOpDecidesWhetherARayUpwardsHitsTheCeiling()
        {
            using (Program.CreateMainForm())
            {
                const string pick = "View3D::object GetPickedObject(Point3D, Vector3D)";
                // The ray starts at (700, 700, 1600) and goes straight up along +Z, so the first
                // thing it meets is expected to be the ceiling.
                var centre = new Point3D(700, 700, 1600);

                var hit = Get.OperationManager.Execute(pick, centre, Vector3D.OrtZ) as Region;
                Assert.Equal(SurfaceType.Ceiling, hit?.Surface.Type);

                Get.OperationManager.Execute("View3D::void SetCurLevelCeilVisibility(bool visible)", false);
                // With the ceiling hidden, the same ray must hit something else; `?.` yields null
                // when the pick is not a Region, which also passes.
                Assert.NotEqual(SurfaceType.Ceiling, (Get.OperationManager.Execute(pick, centre, Vector3D.OrtZ) as Region)?.Surface.Type);
                Get.OperationManager.Execute("View3D::void SetCurLevelCeilVisibility(bool visible)", true);
                // Showing the ceiling again must give back the very same Region instance, not an
                // equal copy.
                Assert.Same(hit, Get.OperationManager.Execute(pick, centre, Vector3D.OrtZ));
            }
        }

        [Fact]
        public void SavePictureWithoutDialogWritesNumberedJpegsOfThePictureSize()
        {
            // The three output settings are kept in locals so the finally block can restore them
            // even after a failed assertion.
            var settings = Get.PritezaSettings;
            bool useCustom = settings.UseCustomOutputPictureFolder;
            string customFolder = settings.CustomOutputPictureFolder;
            Size pictureSize = settings.CurrentUserSettings.GlobalPictureSize;
            try
            {
                using (Program.CreateMainForm())
                {
                    // A random folder name means a rerun never finds files from an earlier run,
                    // and the numbering starts from 01.
                    string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "priteza-test-" + Path.GetRandomFileName())).FullName;
                    settings.UseCustomOutputPictureFolder = true;
                    settings.CustomOutputPictureFolder = folder;
                    settings.CurrentUserSettings.GlobalPictureSize = new Size(160, 120);

                    Get.OperationManager.Execute("void SavePictureWithoutDialog(void)");
                    Get.OperationManager.Execute("void SavePictureWithoutDialog(void)");

                    // The names are sorted so the result does not depend on the order
                    // Directory.GetFiles returns.
                    string[] files = Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f).ToArray();
                    Assert.Equal(new[] { "Untitled-01.jpg", "Untitled-02.jpg" }, files);
                    // Image.FromFile keeps the file locked until it is disposed, hence the using.
                    using (var picture = Image.FromFile(Path.Combine(folder, files[0])))
                        Assert.Equal(new Size(160, 120), picture.Size);
                    // ToArray takes a snapshot first, because closing a form changes
                    // Application.OpenForms while it is being enumerated.
                    foreach (Form shown in Application.OpenForms.OfType<Form>().Where(f => files.Contains(f.Text)).ToArray())
                        shown.Close();
                }
            }
            finally
            {
                // The settings are restored outside the form's using, after the form is disposed.
                settings.UseCustomOutputPictureFolder = useCustom;
                settings.CustomOutputPictureFolder = customFolder;
                settings.CurrentUserSettings.GlobalPictureSize = pictureSize;
            }
        }

        [Fact]
        public void ViewBitmapHasTheAskedSizeAndShowsTheRoomAndTheCubeHasSixFaces()
        {
            using (Program.CreateMainForm())
            {
                var picture = (Bitmap)Get.OperationManager.Execute("View3D::Bitmap GenerateBitmapFromActual3DView(int width, int height)", 160, 120);
                Assert.Equal(new Size(160, 120), picture.Size);
                // More than 3 colours shows the 160×120 render holds a picture rather than one
                // flat fill.
                Assert.True(Colours(picture) > 3);

                int progress = 0;
                // The progress callback stores the last value it reports, and after the call that
                // value must be 100. The render quality is passed as null.
                var faces = (Bitmap[])Get.OperationManager.Execute("Bitamp[] View3D::CreateCubicPanorama(int width, int height, RenderQuality renderQuality, ProgressHandler progressHandler)",
                    32, 32, null, new Action<int>(p => progress = p));
                Assert.Equal(6, faces.Length);
                Assert.All(faces, face => Assert.Equal(new Size(32, 32), face.Size));
                // The centre pixels of faces 4 and 5 must differ, so those two faces are not the
                // same picture.
                Assert.NotEqual(faces[4].GetPixel(16, 16), faces[5].GetPixel(16, 16));
                Assert.Equal(100, progress);
            }
        }

        [Fact]
        public void ViewerExportWritesTheSavedProjectIntoAVprzArchive()
        {
            using (Program.CreateMainForm())
            {
                string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "priteza-test-" + Path.GetRandomFileName())).FullName;
                string project = Path.Combine(folder, "Bath.prz"), target = Path.Combine(folder, "Bath.vprz");
                // The project file only has to exist on disk; the assertion below looks for its
                // name inside the archive.
                File.WriteAllText(project, "project");
                Get.Document.FileName = project;
                // The timer is started before ExportViewerFile, which blocks. Its Tick then fills
                // in the target, clicks Export and closes the form, and that lets the call return.
                var export = new Timer { Interval = 100 };
                export.Tick += (sender, e) =>
                {
                    // Stopping first makes the handler run only once, even though it pumps
                    // messages itself.
                    export.Stop();
                    Form form = Application.OpenForms.OfType<ViewerExportForm>().Single();
                    form.Controls.Find("m_textBoxFileName", true).Single().Text = target;
                    ((Button)form.Controls.Find("m_buttonExport", true).Single()).PerformClick();
                    form.Close();
                };
                export.Start();

                Get.OperationManager.Execute("void ExportViewerFile()");

                byte[] archive = File.ReadAllBytes(target);
                // ZIP archives begin with the ASCII bytes "PK", and entry names are stored as
                // plain text, so the project's name can be found in the raw bytes.
                Assert.Equal("PK", Encoding.ASCII.GetString(archive, 0, 2));
                Assert.Contains("Bath.prz", Encoding.ASCII.GetString(archive));
                // The document name is cleared so later tests do not see this temporary project as
                // the open file.
                Get.Document.FileName = null;
            }
        }

        [Fact]
        public void FlyingAroundTheRoomMovesTheCameraAboveTheWallsUntilStopped()
        {
            using (Program.CreateMainForm())
            {
                Point3D start = Get.Camera.Location;

                Get.OperationManager.Execute("void FlyAroundRoom()");
                // The wait is up to 10 s for the flight's first camera move; the camera must then
                // be above 2500 on Z.
                PumpUntil(() => Get.Camera.Location != start, 10000);
                Assert.True(Get.Camera.Location.Z > 2500);

                Get.OperationManager.Execute("void StopAnimator(void)");
                Point3D stopped = Get.Camera.Location;
                // A 150 ms wait with the message loop running must not move the camera once the
                // animator has stopped.
                PumpUntil(() => false, 150);
                Assert.Equal(stopped, Get.Camera.Location);
            }
        }

        [Fact]
        public void PressingFlyAroundRoomASecondTimeStopsTheFlight()
        {
            using (Program.CreateMainForm())
            {
                var button = (ToolStripButton)Get.UIManager.StandardToolBar3D.ToolStrip.Items["m_flyAroundButton"];
                Point3D start = Get.Camera.Location;

                // The toolbar button toggles: the first click starts the flight and checks the
                // button, and the second click stops it and unchecks it.
                button.PerformClick();
                PumpUntil(() => Get.Camera.Location != start, 10000);
                Assert.True(button.Checked);

                button.PerformClick();
                Point3D stopped = Get.Camera.Location;
                PumpUntil(() => false, 150);
                Assert.Equal(stopped, Get.Camera.Location);
                Assert.False(button.Checked);
            }
        }

        [Fact]
        public void DevelopersModeInTheUserSettingsFileMakesFlyAroundOpenThePathDemo()
        {
            // The earlier file content, whether the folder existed, and the in-memory flag are all
            // saved, so the finally block can undo every change.
            string file = Get.PritezaSettings.UserSettingsFile;
            string folder = Path.GetDirectoryName(file);
            bool hadFolder = Directory.Exists(folder);
            string before = File.Exists(file) ? File.ReadAllText(file) : null;
            bool developersMode = Get.PritezaSettings.CurrentUserSettings.DevelopersMode;
            try
            {
                Directory.CreateDirectory(folder);
                // The file is written before the main form is created, so the form starts with
                // developers mode on.
                File.WriteAllText(file, "DevelopersMode = true" + Environment.NewLine);
                using (Program.CreateMainForm())
                {
                    Get.UIManager.StandardToolBar3D.ToolStrip.Items["m_flyAroundButton"].PerformClick();
                    // The animator is stopped at once, but the demo window opened by the click
                    // must stay open for the checks below.
                    Get.OperationManager.Execute("void StopAnimator(void)");

                    Form demo = Application.OpenForms.OfType<AnimationShapeDemo.AnimationShapeForm>().Single();
                    Control plot = demo.Controls.OfType<AnimationShapeDemo.PlotView>().Single();
                    using (var picture = new Bitmap(plot.Width, plot.Height))
                    {
                        // DrawToBitmap renders the plot control into a bitmap of its own size;
                        // more than 3 colours means something was plotted.
                        plot.DrawToBitmap(picture, new Rectangle(Point.Empty, picture.Size));
                        Assert.True(Colours(picture) > 3);
                    }
                    demo.Close();
                }
            }
            finally
            {
                if (before != null)
                    File.WriteAllText(file, before);
                else
                    File.Delete(file);
                // The folder is removed only if this test created it and nothing else was put in
                // it.
                if (!hadFolder && !Directory.EnumerateFileSystemEntries(folder).Any())
                    Directory.Delete(folder);
                Get.PritezaSettings.CurrentUserSettings.DevelopersMode = developersMode;
            }
        }

        [Fact]
        public void MovingTheCameraBetweenViewpointsEndsAtTheTargetAndAMissingViewpointIsReported()
        {
            using (Program.CreateMainForm())
            {
                const string move = "void MoveCameraToViewpoint(Viewpoint startViewpoint, Viewpoint endViewpoint)";
                Viewpoint from = Get.Document.Viewpoints.OfType<CenterViewpoint>().Single();
                Viewpoint to = Get.Document.Viewpoints.OfType<LeftViewpoint>().Single();

                Get.OperationManager.Execute(move, from, to);
                // The camera must end within 1e-6 of the target location, and its pan must match
                // to 6 decimal places.
                Assert.True(Get.Camera.Location.Distance(to.Location) < 1e-6);
                Assert.Equal(to.Pan, Get.Camera.Pan, 6);

                // Reports are cleared so that exactly one report, the one from the null end
                // viewpoint, can be counted.
                ErrorManager.ShowMessages = false;
                ErrorManager.Clear();
                Get.OperationManager.Execute(move, from, null);
                Assert.Single(ErrorManager.Reports);
                // The failed move must leave the camera where the previous move put it.
                Assert.True(Get.Camera.Location.Distance(to.Location) < 1e-6);
            }
        }

        [Fact]
        public void SaveMovieWritesAVideoOfTheFlightThroughTheViewpoints()
        {
            using (Program.CreateMainForm())
            using (var panel = new ParentPanel { Size = new Size(100, 100) })
            {
                string file = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "priteza-test-" + Path.GetRandomFileName())).FullName, "tour.mp4");
                // Only the centre and left viewpoints are used, which gives the tour two stops.
                Viewpoint[] viewpoints = Get.Document.Viewpoints.Where(v => v is CenterViewpoint || v is LeftViewpoint).ToArray();
                var writer = new MovieWriter();
                Point3D camera = Get.Camera.Location;

                bool saved = MovieGenerator.SaveMovie(file, 64, 48, 5, VideoCodec.MPEG4, 0, Get.CurLevel, viewpoints, 1000, 0, panel, null, null,
                    new ViewProperties(), false, OffscreenFrameRefiningMode.Antialiased, writer);

                Assert.True(saved);
                // The frame count is checked against a range rather than an exact number.
                Assert.InRange(writer.FramesWritten, 3, 20);
                byte[] movie = File.ReadAllBytes(file);
                // In an MP4 file the first box's type sits at bytes 4–7 after a 4-byte size, so
                // "ftyp" there marks an MP4 container.
                Assert.Equal("ftyp", Encoding.ASCII.GetString(movie, 4, 4));
                // Writing the movie must leave the live camera exactly where it was.
                Assert.Equal(camera, Get.Camera.Location);

                // A preview that the writer refuses (no frame rate) takes its view out of the panel again.
                MovieGenerator.SaveMoviePreview(64, 48, 0, Get.CurLevel, viewpoints, 1000, 0, panel, null, null,
                    new ViewProperties(), false, OffscreenFrameRefiningMode.Antialiased, new MovieWriter());
                // The panel that hosted the preview view must end with no child controls.
                Assert.Empty(panel.Controls);
            }
        }

        [Fact]
        public void SaveVideoDialogPreviewsTheMovieInItsPanelUntilCanceled()
        {
            using (MainPritezaForm form = Program.CreateMainForm())
            {
                Point3D camera = Get.Camera.Location;
                // The results are captured in locals inside the Tick handler and asserted only
                // after SaveVideo returns.
                bool running = false, stopped = false;
                int colours = 0;
                var user = new Timer { Interval = 100 };
                user.Tick += (sender, e) =>
                {
                    user.Stop();
                    Form dialog = Application.OpenForms.OfType<SaveVideoDialog>().Single();
                    Control panel = dialog.Controls.Find("m_panelView", true).Single();
                    ((Button)dialog.Controls.Find("m_buttonPreview", true).Single()).PerformClick();
                    // The wait is up to 15 s for the first preview frame to appear as the panel's
                    // background image.
                    PumpUntil(() => panel.BackgroundImage != null, 15000);
                    running = MovieGenerator.IsAnimationRunning;
                    colours = Colours((Bitmap)panel.BackgroundImage);
                    ((Button)dialog.Controls.Find("m_buttonCancel", true).Single()).PerformClick();
                    // The animation must have stopped once Cancel has been clicked.
                    stopped = !MovieGenerator.IsAnimationRunning;
                };
                user.Start();

                // The dialog is modal, so this call returns only after the Tick handler has
                // clicked Cancel.
                Get.OperationManager.Execute("View3D.Controls::void SaveVideo()", form);

                Assert.True(running);
                Assert.True(colours > 3);
                Assert.True(stopped);
                Assert.Equal(camera, Get.Camera.Location);
            }
        }

        [Fact]
        public void ThumbnailOfAViewpointHasItsSizeAndLeavesTheCamera()
        {
            using (Program.CreateMainForm())
            {
                Point3D camera = Get.Camera.Location;
                Viewpoint top = Get.Document.Viewpoints.OfType<TopViewpoint>().Single();

                var maker = (ThumbnailMaker)Get.DocumentManager.ThumbnailMaker3D;
                // The thumbnail is rendered from the top viewpoint at the requested 80×60 size.
                Image thumbnail = maker.GetThumbnail3DView(new Size(80, 60), top);

                Assert.Equal(new Size(80, 60), thumbnail.Size);
                Assert.True(Colours((Bitmap)thumbnail) > 3);
                Assert.Equal(camera, Get.Camera.Location);
                // Afterwards the camera is unchanged and the maker no longer reports that it is
                // creating a thumbnail.
                Assert.False(maker.IsCreatingThumbnail);
            }
        }

        [Fact]
        public void FloorThumbnailIsAParallelPictureOfTheFloorAtTheGivenScale()
        {
            using (Program.CreateMainForm())
            {
                Point3D camera = Get.Camera.Location;
                // The matrix scales both axes by 0.1. A 2880 × 2380 floor therefore maps to about
                // 288 × 238 pixels, and the ranges allow one pixel of rounding either way.
                var scale = new Matrix(0.1f, 0, 0, 0.1f, 0, 0);

                var floor = Get.DocumentManager.ParallelProjectionThumbnailMaker3D.GetFloorThumbnail(scale, null, false);

                Assert.InRange(floor.Item1.Width, 287, 289);
                Assert.InRange(floor.Item1.Height, 237, 239);
                // Item2 is the floor outline in unscaled units: 2880 × 2380 = 6 854 400, compared
                // to 3 decimals.
                Assert.Equal(2880.0 * 2380.0, floor.Item2.CalculateArea(), 3);
                Assert.True(Colours((Bitmap)floor.Item1) > 1);
                Assert.Equal(camera, Get.Camera.Location);
                // Making the parallel picture must leave the camera's location and its perspective
                // projection as they were.
                Assert.Equal(Camera.ProjectionType.Perspective, Get.Camera.Projection);
            }
        }

        [Fact]
        public void MaterialAvatarsShowTheMaterialOnATransparentBackground()
        {
            Material red = new Material(Color.Red);
            // Both avatar generators are given the same red material and must pass the same
            // checks.
            foreach (var avatar in new[] { (Bitmap)DefaultMaterialAvatarGenerator.Instance.Generate(red), (Bitmap)SphereMaterialAvatarGenerator.Instance.Generate(red) })
            {
                Assert.Equal(new Size(64, 64), avatar.Size);
                Color middle = avatar.GetPixel(32, 32);
                // In the centre pixel, red must be more than twice green and more than twice blue.
                // The colour is printed if the check fails.
                Assert.True(middle.R > 2 * middle.G && middle.R > 2 * middle.B, middle.ToString());
                // The pixel at (1, 1), near the corner, must be fully transparent.
                Assert.Equal(0, avatar.GetPixel(1, 1).A);
            }
        }

        [Fact]
        public void SelectionGeometryOfAMaterialHoldsOnlyThePartsWithThatMaterial()
        {
            Material wood = new Material(Color.SaddleBrown), steel = new Material(Color.Silver);
            // The cabinet model is a group of two boxes, each with its own material.
            var body = new MaterialObejct3D(wood, GeometryBuilder.BuildBox(new BoundingBox(600, 450, 850), false, false));
            var handle = new MaterialObejct3D(steel, GeometryBuilder.BuildBox(new BoundingBox(100, 20, 20), false, false));
            var model = new Object3DGroup();
            model.Children.Add(body);
            model.Children.Add(handle);
            var cabinet = new RoomObject(model);

            var selected = (Object3DGroup)SelectionGeometry.GetSelectionGeometry(new MaterialSelection(cabinet, steel, MaterialSelectionType.ALL));

            // Only the steel handle is left in the selection group; the wood body is left out.
            Assert.Equal(new Object3D[] { handle }, selected.Children.ToArray());
            // Without a room object, the selection yields null rather than an empty group.
            Assert.Null(SelectionGeometry.GetSelectionGeometry(new MaterialSelection(null, steel, MaterialSelectionType.ALL)));
        }
    }
}
