/*
 * Static helpers used by material and texture export code: unit conversion from millimeters to
 * meters, in-place transforms of vector arrays, rounding, path joining, culture-independent number
 * text, texture file handling and a segment-versus-box test. The 3D array transforms all go
 * through ToFloat4x4, which turns a double-precision ITransform3D into a float matrix after a
 * quarter turn about X and a Z flip, so every one of them applies that same axis change.
 * SaveMaterialTexture finds the source image and may turn its dark pixels transparent via
 * MakeDarkPixelsTransparent. It then writes the bytes through WriteTextureBytes, which reuses an
 * identical existing file. The array methods overwrite their input arrays element by element and
 * return nothing.
 */
using System;
using System.Linq;

using Priteza.Geom2D.Shapes;
using Priteza.Geom3D;

using PritezaMath;

namespace App.Materials
{
    public static class GeometryHelper
    {
        /// <summary>
        /// Returns value limited to [min, max]; note that the bounds come before the value. For
        /// example Clamp(0, 1, 1.5f) gives 1 and Clamp(0, 1, -2) gives 0. When min exceeds max, a
        /// value below min gets min because that check runs first.
        /// </summary>
        public static float Clamp(float min, float max, float value)
        {
            if (value < min)
            {
                return min;
            }

            if (value > max)
            {
                return max;
            }

            return value;
        }

        public static void Swap(ref int first, ref int second)
        {
            int temp = first;
            first = second;
            second = temp;
        }

        /// <summary>
        /// Exchanges Y and Z of each vector in place, so (1, 2, 3) becomes (1, 3, 2); calling it
        /// twice restores the input.
        /// </summary>
        public static void SwapYZ(Float3[] vectors)
        {
            for (var index = 0; index < vectors.Length; index++)
            {
                vectors[index] = new Float3(vectors[index].X, vectors[index].Z, vectors[index].Y);
            }
        }

        /// <summary>
        /// Builds the float matrix once and applies it to every normal with TransformNormal,
        /// overwriting the array; the matrix carries the X quarter turn and Z flip from ToFloat4x4.
        /// </summary>
        public static void TransformNormals(Float3[] normals, ITransform3D transform)
        {
            var matrix = ToFloat4x4(transform);
            for (var index = 0; index < normals.Length; index++)
            {
                normals[index] = normals[index].TransformNormal(matrix);
            }
        }

        /// <summary>
        /// Same as TransformNormals, but each entry goes through TransformCoordinate, the point
        /// form of the transform.
        /// </summary>
        public static void TransformPoints(Float3[] points, ITransform3D transform)
        {
            var matrix = ToFloat4x4(transform);
            for (var index = 0; index < points.Length; index++)
            {
                points[index] = points[index].TransformCoordinate(matrix);
            }
        }

        /// <summary>
        /// Applies the 3D-derived float matrix to 2D points through Float2.TransformCoordinate and
        /// writes the results back in place.
        /// </summary>
        public static void TransformPoints2D(Float2[] points, ITransform3D transform)
        {
            var matrix = ToFloat4x4(transform);
            for (var index = 0; index < points.Length; index++) points[index] = Float2.TransformCoordinate(points[index], matrix);
        }

        /// <summary>
        /// Each point is widened to a double-precision Point2D, passed through the affine
        /// transform, narrowed back to float and stored at the same index. The two temporaries are
        /// created once and reused on every iteration.
        /// </summary>
        public static void TransformPoint2DCollection(Priteza.Geom2D.Point2DFCollection points, AffineTransform transform)
        {
            Priteza.Geom2D.Point2D point = new Priteza.Geom2D.Point2D();
            Priteza.Geom2D.Point2DF transformed = new Priteza.Geom2D.Point2DF();
            for (var index = 0; index < points.Count; index++)
            {
                point.X = points[index].X;
                point.Y = points[index].Y;
                point = transform.Transform(point);
                transformed.X = (float)point.X;
                transformed.Y = (float)point.Y;
                points[index] = transformed;
            }
        }

        public static void NormalizeAll(Float3[] vectors)
        {
            for (var index = 0; index < vectors.Length; index++) vectors[index] = vectors[index].Normalize();
        }

        /// <summary>
        /// Scales every vector in place through ConvertVectorToMeters, so 1500 along X becomes 1.5.
        /// </summary>
        public static void ConvertArrayToMeters(Float3[] vectors)
        {
            for (var index = 0; index < vectors.Length; index++) ConvertVectorToMeters(ref vectors[index]);
        }

        /// <summary>
        /// Multiplies by 1000, so 0.25 becomes 250; the compound assignment only changes the local
        /// parameter.
        /// </summary>
        public static double ToMillimeters(double value)
        {
            return value *= 1000.0;
        }

        /// <summary>
        /// Scales the caller's variable in place by 0.001, so 2500 becomes 2.5.
        /// </summary>
        public static void ConvertToMeters(ref float value)
        {
            value *= 0.001f;
        }

        /// <summary>
        /// Works on its by-value parameter, so the caller's value is left untouched and the scaled
        /// copy is returned.
        /// </summary>
        public static float ToMeters(float value)
        {
            ConvertToMeters(ref value);
            return value;
        }

        /// <summary>
        /// Double counterpart of ToMeters. The factor is slightly above 0.001, so 2500 gives about
        /// 2.5000001 rather than exactly 2.5.
        /// </summary>
        public static double ToMetersDouble(double value)
        {
            return value *= 0.0010000000474974513;
        }

        /// <summary>
        /// Copies the vector first, rebuilds it from three ToMeters calls and assigns the new
        /// Float3 back through the reference.
        /// </summary>
        public static void ConvertVectorToMeters(ref Float3 vector)
        {
            var source = vector;
            vector = new Float3(ToMeters(source.X), ToMeters(source.Y), ToMeters(source.Z));
        }

        /// <summary>
        /// Converts each component with ToMetersDouble and sets the fields through the reference.
        /// </summary>
        public static void ConvertVector3DToMeters(ref Priteza.Geom3D.Vector3D vector)
        {
            vector.X = ToMetersDouble(vector.X);
            vector.Y = ToMetersDouble(vector.Y);
            vector.Z = ToMetersDouble(vector.Z);
        }

        /// <summary>
        /// Math.Round works on the components promoted to double, using the default midpoint mode
        /// that rounds halves to even, and the results are narrowed back to float. A digits value
        /// outside 0..15 makes Math.Round throw ArgumentOutOfRangeException. Example: (1.23456,
        /// 2.5, 0) with digits 2 gives about (1.23, 2.5, 0).
        /// </summary>
        public static Float3 RoundVector(Float3 vector, int digits)
        {
            var x = (float)Math.Round(vector.X, digits);
            var y = (float)Math.Round(vector.Y, digits);
            var z = (float)Math.Round(vector.Z, digits);
            return new Float3(x, y, z);
        }

        /// <summary>
        /// 2D form of RoundVector with the same rounding rules and the same digits range.
        /// </summary>
        public static Float2 RoundVector2D(Float2 vector, int digits)
        {
            var x = (float)Math.Round(vector.X, digits);
            var y = (float)Math.Round(vector.Y, digits);
            return new Float2(x, y);
        }

        /// <summary>
        /// Cuts the path at its last slash or backslash. "a/b/c" gives "a/b", "a/b/" gives "a/b",
        /// and a path with no separator comes back unchanged.
        /// </summary>
        public static string GetParentPath(string path)
        {
            var index = path.LastIndexOfAny(new[] { '\\', '/' });
            if (index != -1)
            {
                path = path.Substring(0, index);
            }

            return path;
        }

        /// <summary>
        /// Each leading "..\" or "../" removes one folder from basePath: trailing separators are
        /// trimmed, the parent is taken and the platform separator is added back. Example: base
        /// "C:\p\q\" with "..\t.png" becomes "C:\p\" plus "t.png", giving "C:\p\t.png". Without a
        /// leading ".." the two strings are simply joined, so basePath must already end with a
        /// separator.
        /// </summary>
        public static string CombineRelativePath(string basePath, string relativePath)
        {
            while (relativePath.StartsWith("..\\") || relativePath.StartsWith("../"))
            {
                basePath = GetParentPath(basePath.TrimEnd('\\', '/')) + System.IO.Path.DirectorySeparatorChar;
                relativePath = relativePath.Substring(3, relativePath.Length - 3);
            }

            return basePath + relativePath;
        }

        /// <summary>
        /// Formats with the current culture and then turns commas into dots, so "1,5" from a
        /// comma-decimal culture becomes "1.5".
        /// </summary>
        public static string FloatToInvariantString(float value)
        {
            return value.ToString().Replace(',', '.');
        }

        /// <summary>
        /// Formats each component with the same comma-to-dot swap and joins them with single
        /// spaces, for example "1.5 2 -0.25".
        /// </summary>
        public static string Vector3ToString(Float3 vector)
        {
            var x = vector.X.ToString();
            x = x.Replace(",", ".");
            var y = vector.Y.ToString();
            y = y.Replace(",", ".");
            var z = vector.Z.ToString();
            z = z.Replace(",", ".");
            return x + " " + y + " " + z;
        }

        /// <summary>
        /// Writes data to path unless a file there already holds exactly the same bytes, in which
        /// case that file is reused untouched. When a different file is already there,
        /// FileNameGenerator supplies another name and the data goes to that name instead. Returns
        /// the path actually used, which SaveMaterialTexture reduces to a file name.
        /// </summary>
        private static string WriteTextureBytes(string path, byte[] data)
        {
            if (System.IO.File.Exists(path))
            {
                var existing = System.IO.File.ReadAllBytes(path);
                var isSame   = true;
                // Files of different length count as different at once; only same-length files are
                // compared byte by byte.
                if (existing.Length == data.Length)
                {
                    for (var index = 0; index < existing.Length; index++)
                    {
                        if (existing[index] != data[index])
                        {
                            isSame = false;
                        }
                    }
                }
                else
                {
                    isSame = false;
                }

                if (isSame)
                {
                    return path;
                }

                path = Priteza.Framework.Util.FileNameGenerator.GenerateNextFileName(path);
            }

            System.IO.File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// Copies a material's texture image into folder and returns the written file name, or ""
        /// when no source image can be found. A material with no texture name gets a generated name
        /// under folder. Any failure while opening or decoding the image falls back to the default
        /// material texture.
        /// </summary>
        public static string SaveMaterialTexture(Priteza.Datamodel.Materials.Material material, string folder, object region)
        {
            string result       = null;
            var    textureName  = material.TextureFileName;
            if (string.IsNullOrEmpty(textureName))
            {
                textureName = Priteza.Framework.Util.FileNameGenerator.GenerateNextFileName(System.IO.Path.Combine(folder, "texture"));
            }

            // A name without a drive colon, or one whose file is missing, is resolved through the
            // tile image manager for tile regions or the texture image manager otherwise, instead
            // of being read directly.
            if (textureName == null || !textureName.Contains(":") || !System.IO.File.Exists(textureName))
            {
                if (region is Priteza.Datamodel.Regions.TileRegion)
                {
                    textureName = Priteza.Framework.Document.TileImageManager.GetTileFileName(((Priteza.Datamodel.Regions.TileRegion)region).Tile);
                }
                else
                {
                    textureName = Priteza.Framework.Document.TextureImageManager.GetTextureFileName(material);
                }

                if (string.IsNullOrEmpty(textureName))
                {
                    return "";
                }
            }

            var binaryReader = null as System.IO.BinaryReader;
            var isPng = System.IO.Path.GetExtension(textureName).ToLowerInvariant() == ".png";
            var isConverted = false;
            System.IO.Stream fileStream    = null;
            System.IO.Stream decodedStream = null;
            try
            {
                try
                {
                    fileStream    = new System.IO.FileStream(textureName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    // DecodeStream may return null, in which case the raw file stream is read as
                    // it is.
                    decodedStream = Priteza.Framework.Util.ImageUtil.DecodeStream(fileStream) ?? fileStream;
                    System.IO.Stream readerStream = decodedStream;
                    // Names containing "_bh16." have their dark pixels made transparent. The
                    // result is a PNG held in memory, so the decoded stream is no longer needed
                    // and is closed right after the reader is created.
                    if (textureName.IndexOf("_bh16.") >= 0)
                    {
                        readerStream = MakeDarkPixelsTransparent(decodedStream);
                        isConverted = true;
                    }

                    binaryReader = new System.IO.BinaryReader(readerStream);
                    if (isConverted)
                    {
                        decodedStream.Close();
                    }
                }
                catch (Exception)
                {
                    // Fallback after any failure above: the default material texture file is read
                    // instead, while the output name still comes from textureName.
                    binaryReader = new System.IO.BinaryReader(new System.IO.FileStream(Priteza.Datamodel.Regions.TexturedRegion.GetDefaultMaterial().TextureFileName, System.IO.FileMode.Open, System.IO.FileAccess.Read));
                }

                result  = System.IO.Path.GetFileNameWithoutExtension(textureName);
                // The extension is ".png" for PNG sources and converted images and ".jpg" for
                // anything else; for example "wood_bh16.bmp" becomes "wood_bh16.png".
                result += (isPng | isConverted ? ".png" : ".jpg");
                // The whole stream is read in one call, with its length cast to int.
                var data       = binaryReader.ReadBytes((int)binaryReader.BaseStream.Length);
                // Only the file name is kept, because WriteTextureBytes may have chosen a
                // different name from the one requested.
                result = System.IO.Path.GetFileName(WriteTextureBytes(System.IO.Path.Combine(folder, result), data));
                binaryReader.Close();
            }
            finally
            {
                // Both streams are closed even when an exception escapes; they are the same object
                // when DecodeStream returned null.
                fileStream?.Close();

                decodedStream?.Close();
            }

            return result;
        }

        /// <summary>
        /// Converts a transform to the float matrix used by the array helpers. The upper 3x3 block
        /// and the translation row of the conjugated double matrix are copied, with the fourth
        /// column forced to 0, 0, 0, 1. The result is then multiplied by a scale of (1, 1, -1),
        /// which negates Z. The translation of 3 set at creation is fully overwritten by the
        /// element copies.
        /// </summary>
        public static Float4x4 ToFloat4x4(ITransform3D transform)
        {
            var matrix4D = transform.BuildMatrix();
            // Rotates by pi/2 about X, applies the transform and rotates back by -pi/2, so the
            // transform acts in a frame turned a quarter turn about X.
            matrix4D = Matrix4D.BuildRotationX(1.5707963267948966) * matrix4D * Matrix4D.BuildRotationX(-1.5707963267948966);
            var result = Float4x4.Translation(3f, 3f, 3f);
            var flipZ  = Float4x4.Scaling(1f, 1f, -1f);
            result.M11 = (float)matrix4D[0, 0];
            result.M12 = (float)matrix4D[0, 1];
            result.M13 = (float)matrix4D[0, 2];
            result.M14 = 0f;
            result.M21 = (float)matrix4D[1, 0];
            result.M22 = (float)matrix4D[1, 1];
            result.M23 = (float)matrix4D[1, 2];
            result.M24 = 0f;
            result.M31 = (float)matrix4D[2, 0];
            result.M32 = (float)matrix4D[2, 1];
            result.M33 = (float)matrix4D[2, 2];
            result.M34 = 0f;
            // Row 3 carries the translation in this layout.
            result.M41 = (float)matrix4D[3, 0];
            result.M42 = (float)matrix4D[3, 1];
            result.M43 = (float)matrix4D[3, 2];
            result.M44 = 1f;
            result *= flipZ;
            return result;
        }

        /// <summary>
        /// Returns fileName when nothing exists there, otherwise a generated alternative from
        /// FileNameGenerator.
        /// </summary>
        public static string GetUniqueFileName(string fileName)
        {
            var text = fileName;
            if (System.IO.File.Exists(text))
            {
                text = Priteza.Framework.Util.FileNameGenerator.GenerateNextFileName(fileName);
            }

            return text;
        }

        private static readonly Priteza.Geom2D.Shapes.AffineTransform flipYTransform = new Priteza.Geom2D.Shapes.AffineTransform(1.0, 0.0, 0.0, -1.0, 0.0, 1.0);

        public static Priteza.Geom2D.Shapes.AffineTransform FlipYTransform => flipYTransform;

        /// <summary>
        /// Decodes the image, copies it into a Bitmap and makes every pixel whose red, green and
        /// blue are all at most 16 transparent; (10, 12, 16) becomes transparent while (10, 12, 17)
        /// stays. The bitmap is saved as PNG into a new MemoryStream rewound to the start. The
        /// caller owns that stream and must close it; the input stream is left open.
        /// </summary>
        public static System.IO.Stream MakeDarkPixelsTransparent(System.IO.Stream stream)
        {
            using (var image = System.Drawing.Image.FromStream(stream))
            {
                using (var bitmap = new System.Drawing.Bitmap(image))
                {
                    var threshold = 16;
                    for (var x = 0; x < image.Width; x++)
                    {
                        for (var y = 0; y < image.Height; y++)
                        {
                            var color = bitmap.GetPixel(x, y);
                            if (color.R <= threshold && color.G <= threshold && color.B <= threshold)
                            {
                                bitmap.SetPixel(x, y, System.Drawing.Color.Transparent);
                            }
                        }
                    }

                    var memoryStream = new System.IO.MemoryStream();
                    bitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
                    memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
                    return memoryStream;
                }
            }
        }

        /// <summary>
        /// Adds "PritezaTextures\" by plain concatenation, so the result is a subfolder only when
        /// TempPath ends with a separator. The folder is created if it is missing.
        /// </summary>
        public static string GetTempTextureFolder()
        {
            var folder = Priteza.Framework.Get.PritezaSettings.TempPath;
            folder += "PritezaTextures\\";
            if (!System.IO.Directory.Exists(folder))
            {
                System.IO.Directory.CreateDirectory(folder);
            }

            return folder;
        }

        /// <summary>
        /// Re-encodes any image System.Drawing can load as JPEG at outputFile; a missing input
        /// throws ArgumentException before anything is loaded.
        /// </summary>
        public static void SaveAsJpeg(string inputFile, string outputFile)
        {
            if (!System.IO.File.Exists(inputFile))
            {
                throw new ArgumentException("input file not exists");
            }

            using (var image = System.Drawing.Image.FromFile(inputFile))
            {
                image.Save(outputFile, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        /// <summary>
        /// Puts a copy of file in the temp texture folder under a unique name and returns its path,
        /// or null when the source is missing or any step throws. JPEG and PNG files are copied
        /// byte for byte, and other formats are re-encoded as JPEG, so "tile.bmp" becomes
        /// "tile.jpg".
        /// </summary>
        public static string PrepareTextureFile(string file)
        {
            if (!System.IO.File.Exists(file))
            {
                return null;
            }

            string target = null;
            try
            {
                var fileName        = System.IO.Path.GetFileName(file);
                var tempFolder      = GetTempTextureFolder();
                if (tempFolder == null)
                {
                    return null;
                }

                var extension       = System.IO.Path.GetExtension(file).ToLowerInvariant();
                if (extension == ".jpg" || extension == ".png")
                {
                    target = tempFolder + fileName;
                    target = GetUniqueFileName(target);
                    // With overwrite off, an existing target makes Copy throw, and the catch below
                    // turns that into null.
                    System.IO.File.Copy(file, target, false);
                }
                else
                {
                    using (var image = System.Drawing.Image.FromFile(file))
                    {
                        target = tempFolder + System.IO.Path.GetFileNameWithoutExtension(fileName) + ".jpg";
                        target = GetUniqueFileName(target);
                        image.Save(target, System.Drawing.Imaging.ImageFormat.Jpeg);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }

            return target;
        }

        /// <summary>
        /// Returns "&lt;project&gt;\Data\TextureImages\", creating it when needed. Returns null
        /// when there is no open document, no project folder, or the folder cannot be created.
        /// </summary>
        public static string GetProjectTextureFolder()
        {
            var currentProjectFolder = Priteza.Framework.Get.DocumentManager.CurrentProjectFolder;
            string result            = null;
            if (Priteza.Framework.Get.Document != null && currentProjectFolder != null)
            {
                result = System.IO.Path.Combine(currentProjectFolder, "Data\\TextureImages\\");
                if (!System.IO.Directory.Exists(result))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(result);
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Works recursively: a material object has its texture file deleted, a group passes each
        /// child back through this method, and any other object is ignored.
        /// </summary>
        public static void DeleteTextureFiles(Priteza.Geom3D.Objects3d.Object3D obj)
        {
            if (obj is Priteza.Geom3D.Objects3d.MaterialObejct3D)
            {
                DeleteTextureFile(obj as Priteza.Geom3D.Objects3d.MaterialObejct3D);
                return;
            }

            if (obj is Priteza.Geom3D.Objects3d.Object3DGroup)
            {
                DeleteTextureFilesInGroup(obj as Priteza.Geom3D.Objects3d.Object3DGroup);
            }
        }

        /// <summary>
        /// Deletes only a file that exists; a missing file is skipped silently.
        /// </summary>
        public static void DeleteTextureFile(Priteza.Geom3D.Objects3d.MaterialObejct3D obj)
        {
            var textureFileName = obj.Material.TextureFileName;
            if (System.IO.File.Exists(textureFileName))
            {
                System.IO.File.Delete(textureFileName);
            }
        }

        public static void DeleteTextureFilesInGroup(Priteza.Geom3D.Objects3d.Object3DGroup group)
        {
            foreach (var current in group.Children) DeleteTextureFiles(current);
        }

        /// <summary>
        /// Tests the segment against the box surface split into 12 triangles, two per face, and
        /// returns on the first hit. Only faces are tested, so a segment lying wholly inside the
        /// box crosses none of them and yields false. The box bounds are narrowed from double to
        /// float first.
        /// </summary>
        public static bool IsSegmentIntersectingBox(Float3 start, Float3 end, Priteza.Geom3D.Objects3d.BoundingBox box)
        {
            var minX = (float)box.MinX;
            var minY = (float)box.MinY;
            var minZ = (float)box.MinZ;
            var maxX = (float)box.MaxX;
            var maxY = (float)box.MaxY;
            var maxZ = (float)box.MaxZ;
            // Corners 1 to 4 lie on the MinZ face and corners 5 to 8 on the MaxZ face.
            var corner1 = new Float3(minX, minY, minZ);
            var corner2 = new Float3(minX, maxY, minZ);
            var corner3 = new Float3(maxX, maxY, minZ);
            var corner4 = new Float3(maxX, minY, minZ);
            var corner5 = new Float3(minX, maxY, maxZ);
            var corner6 = new Float3(maxX, maxY, maxZ);
            var corner7 = new Float3(maxX, minY, maxZ);
            var corner8 = new Float3(minX, minY, maxZ);
            if (IsSegmentCrossingTriangle(start, end, corner1, corner2, corner3))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner1, corner3, corner4))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner1, corner2, corner5))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner1, corner5, corner8))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner2, corner5, corner6))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner2, corner6, corner3))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner4, corner3, corner6))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner4, corner6, corner7))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner8, corner5, corner6))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner8, corner6, corner7))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner1, corner8, corner7))
            {
                return true;
            }

            if (IsSegmentCrossingTriangle(start, end, corner1, corner7, corner4))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Finds where the segment meets the triangle's plane, then checks that point with the
        /// angle-sum test. A point inside a triangle sees its three vertices at angles adding up to
        /// 360 degrees, for example 120 each from the centroid of an equilateral triangle. A point
        /// outside sees a smaller sum.
        /// </summary>
        public static bool IsSegmentCrossingTriangle(Float3 start, Float3 end, Float3 vertex1, Float3 vertex2, Float3 vertex3)
        {
            var normal = Float3.Cross(vertex2 - vertex1, vertex3 - vertex1);
            normal = normal.Normalize();
            double planeOffset = -(normal.X * vertex1.X + normal.Y * vertex1.Y + normal.Z * vertex1.Z);
            // Dot product of the unit normal with the segment direction; a value near zero means
            // the segment runs parallel to the plane and counts as no crossing.
            double denominator = (normal.X * (end.X - start.X) + normal.Y * (end.Y - start.Y)) + normal.Z * (end.Z - start.Z);
            if (Math.Abs(denominator) < 1E-05)
            {
                return false;
            }

            // Parameter t of the hit along start-to-end. Only values from 0 to 1 lie on the
            // segment: 0.5 is the midpoint and 1.2 is past end.
            var factor       = -(planeOffset + normal.X * start.X + normal.Y * start.Y + normal.Z * start.Z) / denominator;
            var intersection = new Float3((float)(start.X + factor * (end.X - start.X)), (float)(start.Y + factor * (end.Y - start.Y)), (float)(start.Z + factor * (end.Z - start.Z)));
            if (factor < 0.0 || factor > 1.0)
            {
                return false;
            }

            var toVertex1 = new Float3(vertex1.X - intersection.X, vertex1.Y - intersection.Y, vertex1.Z - intersection.Z);
            toVertex1 = toVertex1.Normalize();
            var toVertex2 = new Float3(vertex2.X - intersection.X, vertex2.Y - intersection.Y, vertex2.Z - intersection.Z);
            toVertex2 = toVertex2.Normalize();
            var toVertex3 = new Float3(vertex3.X - intersection.X, vertex3.Y - intersection.Y, vertex3.Z - intersection.Z);
            toVertex3 = toVertex3.Normalize();
            double cos12 = toVertex1.X * toVertex2.X + toVertex1.Y * toVertex2.Y + toVertex1.Z * toVertex2.Z;
            double cos23 = toVertex2.X * toVertex3.X + toVertex2.Y * toVertex3.Y + toVertex2.Z * toVertex3.Z;
            double cos31 = toVertex3.X * toVertex1.X + toVertex3.Y * toVertex1.Y + toVertex3.Z * toVertex1.Z;
            var angleSum = (Math.Acos(cos12) + Math.Acos(cos23) + Math.Acos(cos31)) * 180.0 / 3.1415926535897931;
            // NaN appears when Math.Acos gets a cosine outside -1..1, for instance through
            // rounding, and is treated as no crossing.
            if (double.IsNaN(angleSum))
            {
                return false;
            }

            // Sums within 1E-05 degrees of 360 count as inside.
            if (Math.Abs(angleSum - 360.0) > 1E-05)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares the upper-left 3x3 blocks exactly, so any floating difference, however small,
        /// makes them unequal.
        /// </summary>
        public static bool RotationsEqual(Matrix4D first, Matrix4D second)
        {
            return first[0, 0] == second[0, 0] && first[0, 1] == second[0, 1] && first[0, 2] == second[0, 2] && first[1, 0] == second[1, 0] && first[1, 1] == second[1, 1] && first[1, 2] == second[1, 2] && first[2, 0] == second[2, 0] && first[2, 1] == second[2, 1] && first[2, 2] == second[2, 2];
        }

        /// <summary>
        /// Compares only the first three entries of row 3, which hold the translation in this
        /// layout; the rotation parts are ignored.
        /// </summary>
        public static bool TranslationsEqual(Matrix4D first, Matrix4D second)
        {
            return first[3, 0] == second[3, 0] && first[3, 1] == second[3, 1] && first[3, 2] == second[3, 2];
        }
    }
}
