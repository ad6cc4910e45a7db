/*
 * Round-trips model files through the VRML and DXF readers and writers. Most tests run inside a
 * created main form, so that the operations and the export controller are set up. Each test writes
 * to its own random file in the temp folder. Import is judged by the size of what comes back;
 * export by the file's header, by reading it back and by the textures written beside it.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using Priteza.View3D.VRML.Export;
using App;
using Priteza.Framework;
using Priteza.Framework.Diagnostics;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.View3D.VRML.Library.Files;
using Vrml.Formats;
using Xunit;

namespace Priteza.Tests
{
    public class FilesTests
    {
        /// <summary>
        /// A red one-unit square lying in the VRML plane z = 0, written as a small VRML 2.0 file.
        /// </summary>
        private const string Square = "#VRML V2.0 utf8\n" +
            "Transform { translation 0 0 0 children [ Shape {\n" +
            "  appearance Appearance { material Material { diffuseColor 1 0 0 } }\n" +
            "  geometry IndexedFaceSet { coord Coordinate { point [ 0 0 0, 1 0 0, 1 1 0, 0 1 0 ] } coordIndex [ 0 1 2 3 -1 ] }\n" +
            "} ] }\n";

        private static string TempFile(string extension)
        {
            // Random names stop repeated runs from touching each other's files; the extension is
            // appended as given and may carry extra name text.
            return Path.Combine(Path.GetTempPath(), "priteza-test-" + Path.GetRandomFileName() + extension);
        }

        [Fact]
        public void ImportVrmlOperationReadsShapesInMillimetres()
        {
            using (Program.CreateMainForm())
            {
                string file = TempFile(".wrl");
                File.WriteAllText(file, Square);

                var imported = Get.OperationManager.Execute("Object3D ImportVRMLObject(string fileName)", file) as Object3D;

                Assert.NotNull(imported);
                BoundingBox box = imported.CalculateBoundingBox();
                // The 1 by 1 square must come back 1000 by 1000 with one side along Z, so the
                // import scales it by 1000 and stands the square upright.
                Assert.Equal(1000, System.Math.Max(box.SizeX, box.SizeY), 3);
                Assert.Equal(1000, box.SizeZ, 3);
            }
        }

        [Fact]
        public void ImportOfABrokenFileGivesNothing()
        {
            string file = TempFile(".wrl");
            File.WriteAllText(file, "not a VRML file");
            // Keeps error messages off the screen and empties the static report list, so the
            // report checked below is the only one.
            ErrorManager.ShowMessages = false;
            ErrorManager.Clear();
            // A file that does not parse must give null and exactly one report, which names the
            // import and contains the path.
            Assert.Null(Vrml97Format.Import(file));
            string report = Assert.Single(ErrorManager.Reports);
            Assert.StartsWith("Vrml97Format::Import: ", report);
            Assert.Contains(file, report);
        }

        [Fact]
        public void ExportedLevelReadsBackInEveryFormat()
        {
            using (Program.CreateMainForm())
            using (var view = new ViewUnderHand())
            {
                // the west wall gets the catalogue's oak; an older export left another Oak.png in the textures folder beside
                // the file, whose name has quotes
                ToolTests.ShowCurrentRoom();
                ToolTests.ChooseInBrowser("Oak");
                view.ClickAt(new Point3D(60, 700, 1500));
                Get.UIManager.SetDefaultToolType();
                string oak = Path.Combine(Get.PritezaSettings.PritezaDataPath, "Catalogue", "Oak.png");
                // Exports the same level once in each file format, to a new file each time.
                foreach (FileFormat format in new[] { FileFormat.WithFormatting, FileFormat.WithoutFormatting, FileFormat.Compressed })
                {
                    // The file name holds a space and quotes, and the textures folder named after
                    // it is made beforehand with a different picture saved as Oak.png.
                    string file = TempFile(format == FileFormat.Compressed ? " \"oak\".wrz" : " \"oak\".wrl");
                    string textures = Directory.CreateDirectory(Path.ChangeExtension(file, null) + "_textures").FullName;
                    File.Copy(Path.Combine(Get.PritezaSettings.PritezaDataPath, "Catalogue", "WhiteTiles.png"), Path.Combine(textures, "Oak.png"));
                    Priteza.View3D.VRML.Properties.Settings.Default.FileFormat = format;
                    // ShowExportDialog shows the dialog modally, so this timer, started before it,
                    // presses the dialog's accept button from inside that loop.
                    var pressOk = new System.Windows.Forms.Timer { Interval = 100 };
                    pressOk.Tick += (sender, e) =>
                    {
                        pressOk.Stop();
                        ExportController.Dialog.AcceptButton.PerformClick();
                    };
                    pressOk.Start();
                    ExportController.Instance.ShowExportDialog(file);

                    using (Stream stream = File.OpenRead(file))
                    {
                        // Compressed exports are gzip, so their first line is read through a
                        // decompressing stream.
                        Stream text = format == FileFormat.Compressed ? new GZipStream(stream, CompressionMode.Decompress) : stream;
                        Assert.StartsWith("#VRML V2.0 utf8", new StreamReader(text).ReadLine());
                    }
                    Object3D level = Vrml97Format.Import(file);
                    Assert.NotNull(level);
                    // The imported level must be more than 2900 wide in X.
                    Assert.True(level.CalculateBoundingBox().SizeX > 2900, format.ToString());
                    string texture = null;
                    // Keeps the last non-null texture file name found among the level's material
                    // objects.
                    level.ForeachMaterialObject<object>((materialObject, unused) => texture = materialObject.Material.TextureFileName ?? texture, null);
                    Assert.True(texture != null, format.ToString());
                    // The texture the file points to must have the catalogue oak's bytes, not
                    // those of the picture put in the folder beforehand.
                    Assert.Equal(File.ReadAllBytes(oak), File.ReadAllBytes(texture));
                }
            }
        }

        [Fact]
        public void DxfExportWritesTheLevelsFaces()
        {
            using (Program.CreateMainForm())
            {
                string file = TempFile(".dxf");
                // With null for the group, the test expects the current level's faces to be
                // written.
                Get.OperationManager.Execute("void ExportToDXF3D(string filename, GroupObject group)", file, null);

                // Lines are trimmed before they are compared, so padding around the DXF codes does
                // not matter.
                string[] lines = File.ReadAllLines(file).Select(l => l.Trim()).ToArray();
                // The file must hold more than 10 3DFACE entities and end with EOF as its last
                // non-empty line.
                Assert.True(lines.Count(l => l == "3DFACE") > 10);
                Assert.Equal("EOF", lines.Last(l => l.Length > 0));
            }
        }

        [Fact]
        public void DoorHandleModelIsLoadedOntoTheDoor()
        {
            using (Program.CreateMainForm())
            {
                var door = Get.CurLevel.Apertures.OfType<Priteza.Datamodel.Architect.Apertures.DoorAperture>().Single();
                // The door's only transformable part is measured as it is, with no transform
                // applied.
                BoundingBox leaf = door.TransformableParts.Single().Geometry.CalculateBoundingBox();

                // That part's box must be deeper in Y than the wall is thick.
                Assert.True(leaf.SizeY > door.Owner.Thickness, "the levers stand out on both sides of the wall");
            }
        }
    }
}
