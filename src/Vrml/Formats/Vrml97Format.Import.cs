namespace Vrml.Formats
{
    using System;
    using System.IO;
    using App.Import;
    using Priteza.Datamodel.Materials.Textures;
    using Priteza.Framework.Diagnostics;
    using Priteza.Geom3D;
    using Priteza.Geom3D.Objects3d;
    using Priteza.View3D.VRML.Library.Functionality;
    using Vrml.ImportErrors;
    using Vrml.Parsing;
    using VrmlExport;
    using VrmlParsing;
    using VrmlStrings;

    public partial class Vrml97Format
    {
        private string sourceFile;

        // Reads a VRML97 file into an Object3DGroup in the program's units and axes (its Transform turns the file's
        // metres, Y up, into millimetres, Z up). The textures are copied to the temporary texture folder; problems go
        // to errorReporter as (line, column), kind, message. Returns null when the file cannot be read. name: The
        // folder the object's textures move to when it is kept (KeepObject), or null.
        public Object3D CreateObject3D(string source, string name, ErrorReporter errorReporter)
        {
            this.SetOutputDirectory(name);
            string original = this.sourceFile ?? source;
            this.sourceFile = null;
            ImportContext.CurrentErrorReporter = errorReporter;
            NodeTable.Instance.Clear();
            Object3DGroup group;
            try
            {
                using (var reader = new TokenReader(source))
                {
                    ImportContext.CurrentReader = reader;
                    try
                    {
                        new VrmlHeader().ReadHeader(reader);
                        group = NodeConverter.ToObject3D(reader.ReadNodes(), errorReporter);
                    }
                    catch (Exception e) when (e is ImportException || e is FormatException || e is OverflowException)
                    {
                        errorReporter?.Invoke(new System.Drawing.Point(reader.LineNumber, reader.ColumnNumber), ErrorKind.Error, e.Message);
                        return null;
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                errorReporter?.Invoke(System.Drawing.Point.Empty, ErrorKind.Error, ResourceStrings.ReadFileError + " " + source + ". " + e.Message);
                return null;
            }
            finally
            {
                ImportContext.CurrentErrorReporter = null;
                ImportContext.CurrentReader = null;
                NodeTable.Instance.Clear();
            }
            group.Name = Path.GetFileNameWithoutExtension(original);
            group.Transform = new Matrix4D(1000, 0, 0, 0, 0, 1000, 0, -1000, 0);
            this.ResolveTexturePaths(Path.GetDirectoryName(Path.GetFullPath(original)), group);
            group.ForeachMaterialObject<ErrorReporter>(CopyTexture, errorReporter);
            return group;
        }

        private static void CopyTexture(MaterialObejct3D materialObject, ErrorReporter errorReporter)
        {
            string texture = materialObject.Material.TextureFileName;
            if (texture == null)
                return;
            string copy = App.Materials.GeometryHelper.PrepareTextureFile(texture);
            if (copy == null)
                errorReporter?.Invoke(System.Drawing.Point.Empty, ErrorKind.Warning, string.Format(ResourceStrings.TextureLoadFailed, texture));
            materialObject.Material.DiffuseMap = copy == null ? null : new UserImageTextureSource(copy);
        }

        public static Object3D Import(string fileName)
        {
            fileName = fileName.Replace('\\', Path.DirectorySeparatorChar);
            ErrorReporter log = (position, kind, message) =>
            {
                if (kind == ErrorKind.Error)
                    ErrorManager.Report("Vrml97Format::Import", message, false, true, fileName);
            };
            if (!File.Exists(fileName))
            {
                log(System.Drawing.Point.Empty, ErrorKind.Error, ResourceStrings.ReadFileError + " " + fileName);
                return null;
            }
            try
            {
                return Instance.Import(fileName, log);
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException)
            {
                Instance.sourceFile = null;
                log(System.Drawing.Point.Empty, ErrorKind.Error, ResourceStrings.ReadFileError + " " + fileName + ". " + e.Message);
                return null;
            }
        }

        public static void PostProcess(Object3D object3D)
        {
            object3D?.CompileTransform();
        }
    }
}
