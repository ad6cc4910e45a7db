/*
 * Imports VRML97 .wrl files and gzip-compressed .wrz files into Object3D trees through one shared
 * instance, then either keeps or discards what an import left on disk. Import decompresses a .wrz
 * file into a GUID-named .wrl inside a temporary folder, builds the object from that file and
 * removes the folder. Plain files are built directly. KeepObject moves texture files referenced by
 * material objects into OutputDirectory and points their diffuse maps at the new location.
 * DiscardObject deletes texture files and that directory. Both then call Reset, which clears the
 * shared tag and the output directory before the next import.
 */
namespace Vrml.Formats
{
    using System;
    using System.IO;

    using App.Import;
    using Priteza.Geom3D.Objects3d;

    public partial class Vrml97Format : IObjectStore
    {
        /// <summary>
        /// Created lazily by Instance. The private constructor makes Instance the only way to
        /// obtain an object.
        /// </summary>
        private static Vrml97Format instance;

        #region konstr

        /// <summary>
        /// Static. Reset sets it back to null after each kept or discarded object.
        /// </summary>
        private static string sharedTag;

        /// <summary>
        /// KeepObject moves textures into this folder and DiscardObject deletes it. While it is
        /// null, neither method touches any folder.
        /// </summary>
        private string outputDirectory;

        #endregion

        private Vrml97Format()
        {
            this.Reset();
        }

        /// <summary>
        /// Runs from the constructor and at the end of KeepObject and DiscardObject, so folder and
        /// tag values from one import are not carried into the next.
        /// </summary>
        private void Reset()
        {
            SharedTag = null;
            this.outputDirectory = null;
        }

        public static Vrml97Format Instance
        {
            get
            {
                if (instance == null)
                    instance = new Vrml97Format();
                return instance;
            }
        }

        private static string SharedTag
        {
            get { return sharedTag; }
            set { sharedTag = value; }
        }

        internal string OutputDirectory
        {
            get { return this.outputDirectory; }
        }

        private void SetOutputDirectory(string directory)
        {
            this.outputDirectory = directory;
        }


        public Object3D Import(string fileName, ErrorReporter reporter, string textureFolder = null)
        {
            Object3D result;
            var file = new FileInfo(fileName);
            this.sourceFile = file.FullName;

            // The extension match ignores case, so "scene.WRZ" also takes this branch. Any
            // extension other than .wrz is parsed as it stands.
            if (string.Equals(file.Extension, ".wrz", StringComparison.OrdinalIgnoreCase))
            {
                var tempPath = Path.Combine(Priteza.Framework.Get.PritezaSettings.TempPath, "Wrz_temp");
                try
                {
                    Directory.CreateDirectory(tempPath);
                    // A fresh GUID per call keeps repeated imports from writing to the same file
                    // name inside the shared Wrz_temp folder.
                    var fileWrlTemp = GenerateWrlFileTempName(tempPath);
                    GzipDecompressFile(file, fileWrlTemp);
                    result = CreateObject3D(fileWrlTemp, textureFolder, reporter);
                }
                finally
                {
                    // Runs even when decompression or parsing throws, so the temporary folder is
                    // removed in every case. Any exception still reaches the caller.
                    new Priteza.Framework.Util.FileUtils.DeleteDirectoryOperation(tempPath, false).Run();
                }

            }
            else
                result = CreateObject3D(fileName, textureFolder, reporter);

            return global::Priteza.Framework.UI.Auxiliary.Copier.SerializationClone(result);
        }

        private static string GenerateWrlFileTempName(string tempPath)
        {
            return Path.Combine(tempPath, Guid.NewGuid().ToString() + ".wrl");
        }

        /// <summary>
        /// Opens the source as a gzip stream and copies all decompressed bytes into newFileName,
        /// which File.Create creates or overwrites.
        /// </summary>
        private static void GzipDecompressFile(FileInfo fileName, string newFileName)
        {
            using (var infile = fileName.OpenRead())
            using (var outfile = File.Create(newFileName))
            using (var gzfile = new System.IO.Compression.GZipStream(infile, System.IO.Compression.CompressionMode.Decompress))
                gzfile.CopyTo(outfile);
        }

        /// <summary>
        /// Walks the tree depth first. Children that are neither groups nor material objects are
        /// skipped.
        /// </summary>
        private void ResolveTexturePaths(string directory, Object3DGroup group)
        {
            foreach (Object3D child in group.Children)
            {
                if (child is Object3DGroup)
                    this.ResolveTexturePaths(directory, (Object3DGroup)child);
                else if (child is MaterialObejct3D)
                    this.ResolveTexturePaths(directory, (MaterialObejct3D)child);
            }
        }

        /// <summary>
        /// Example: with directory "C:\models" and TextureFileName "wood.png", the map is set only
        /// if "C:\models\wood.png" exists. If the file is missing, DiffuseMap keeps its previous
        /// value.
        /// </summary>
        private void ResolveTexturePaths(string directory, MaterialObejct3D materialObject)
        {
            if (materialObject != null && materialObject.Material != null)
                if (!string.IsNullOrEmpty(materialObject.Material.TextureFileName))
                    if (File.Exists(Path.Combine(directory, materialObject.Material.TextureFileName)))
                        materialObject.Material.DiffuseMap = new Priteza.Datamodel.Materials.Textures.UserImageTextureSource(Path.Combine(directory, materialObject.Material.TextureFileName));
        }

        #region IObjectStore

        public string GetDescription()
        {

            // Uses the "label|patterns" filter syntax of file dialogs, with both extensions in a
            // single entry.
            return "VRML97 files (*.wrl *.wrz)|*.wrl;*.wrz";
        }

        public string GetLabel()
        {
            return "VRML97";
        }

        /// <summary>
        /// A null object returns before Reset, so OutputDirectory is still set for a later call.
        /// Textures must be moved before Reset, because Reset clears the folder they are moved to.
        /// </summary>
        public void KeepObject(Object3D scene3dObject)
        {
            if (scene3dObject == null)
                return;
            if (this.OutputDirectory != null)
                this.MoveTextures(scene3dObject, this.OutputDirectory);
            this.Reset();
        }

        /// <summary>
        /// Rekurencyjnie przechodzi po grupach 3D, sprawdzajac czy MaterialObject3D zawiera teksturę, jeśli tak zmienia jej lokalizację
        /// </summary>
        /// <param name="scene3dObject">Grupa 3D</param>
        /// <param name="textureDirPath">Lokalizacja na dysku pliku VRML</param>
        private void MoveTextures(Object3D scene3dObject, string textureDirPath)
        {
            // An object that is neither a material object nor a group ends the recursion
            // unchanged.
            if (scene3dObject is MaterialObejct3D)
                this.MoveTexture((MaterialObejct3D)scene3dObject, textureDirPath);
            else if (scene3dObject is Object3DGroup)
                foreach (Object3D child in ((Object3DGroup)scene3dObject).Children)
                    this.MoveTextures(child, textureDirPath);
        }

        /// <summary>
        /// Jesli plik z obiektu 3D nie jest nullem i istnieje, przenosze go do folderu disku lokalnego i zmieniam lokalizacje Diffusemapy obiektu 3D
        /// </summary>
        /// <param name="materialObject">Obiekt 3D, jego teksture zmienimy</param>
        /// <param name="textureDirPath">Folder, do którego zapiszemy obiekt (moga w nim siedziec inne textury</param>
        private void MoveTexture(MaterialObejct3D materialObject, string textureDirPath)
        {
            // The method leaves the object unchanged when it has no texture name or when no target
            // folder is given.
            var texturePath = materialObject.Material.TextureFileName;
            if (string.IsNullOrEmpty(texturePath))
                return;

            if (textureDirPath == null)
                return;

            // Example: "C:\out" becomes "C:\out\", so the file name can be appended by plain
            // concatenation.
            if (!textureDirPath.EndsWith("\\"))
                textureDirPath += Path.DirectorySeparatorChar;

            // Musimy miec nazwe pliku - nazwa moze miec za diug sciezke ktora do textury juz nie nalezy
            var pathName = Path.GetFileName(texturePath);
            // tworzenie folderu w wrl short
            if (!Directory.Exists(textureDirPath))
            {
                try
                {
                    // If the folder can't be created, the method returns and DiffuseMap keeps its
                    // old value.
                    Directory.CreateDirectory(textureDirPath);
                }
                catch (Exception)
                {
                    return;
                }
            }

            // Przeniesienie; a texture that another object shares was moved with that object
            if (File.Exists(texturePath))
                File.Move(texturePath, textureDirPath + pathName);
            else if (!File.Exists(textureDirPath + pathName))
                return;
            // Reaching this point means the file is in the target folder, either moved just now or
            // already present there.
            var fileName = textureDirPath + pathName;
            var textureImagesFolder = "\\Data\\TextureImages\\";
            // Example: "C:\App\Data\TextureImages\wood.png" becomes "wood.png". A path without
            // that segment is kept whole.
            var index = fileName.IndexOf(textureImagesFolder);
            materialObject.Material.DiffuseMap = new Priteza.Datamodel.Materials.Textures.UserImageTextureSource(index < 0 ? fileName : fileName.Remove(0, index + textureImagesFolder.Length));
        }

        /// <summary>
        /// Usuwamy tymczasowo wyeksportowane pliki: Plik *.wrl i folder z texturami
        /// </summary>
        private void DeleteOutputDirectory()
        {
            // Does nothing when no folder is set or the folder no longer exists.
            if (this.OutputDirectory == null || !Directory.Exists(this.OutputDirectory))
                return;
            try
            {
                // Deletes the folder recursively, including all its files. Any failure is
                // swallowed, so this step never throws.
                Directory.Delete(this.OutputDirectory, true);
            }
            catch (Exception)
            {
                return;
            }
        }

        /// <summary>
        /// A null object returns before anything is deleted or reset.
        /// </summary>
        public void DiscardObject(Object3D scene3dObject)
        {
            if (scene3dObject == null)
                return;

            App.Materials.GeometryHelper.DeleteTextureFiles(scene3dObject);
            // Must run before Reset, which clears OutputDirectory and would turn this call into a
            // no-op.
            DeleteOutputDirectory();
            this.Reset();
        }
        #endregion
    }
	
}
