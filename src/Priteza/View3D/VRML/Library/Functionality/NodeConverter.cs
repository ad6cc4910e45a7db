using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using App.Import;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Materials.Textures;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d;
using Priteza.View3D.VRML.Library.Nodes;
using VrmlParsing;
using VrmlStrings;

namespace Priteza.View3D.VRML.Library.Functionality
{
    /// <summary>
    /// Turns parsed VRML nodes into an Object3D tree. Unsupported nodes become null and are dropped
    /// without a warning.
    /// </summary>
    public static class NodeConverter
    {
        public static Object3DGroup ToObject3D(IEnumerable<Node> nodes, ErrorReporter reporter)
        {
            var group = new Object3DGroup();
            foreach (Node node in nodes)
            {
                Object3D child = Convert(node, reporter);
                // A group can end up empty when none of its children convert.
                if (child != null)
                    group.Children.Add(child);
            }
            return group;
        }

        private static Object3D Convert(Node node, ErrorReporter reporter)
        {
            switch (node.TypeName)
            {
                case "Transform":
                    Object3DGroup transform = ToObject3D(node.GetNodes(VrmlFieldNames.Children), reporter);
                    transform.Transform = BuildTransform(node);
                    transform.Name = node.Name;
                    return transform;
                case "Group":
                case "Collision":
                case "Billboard":
                case "Anchor":
                    Object3DGroup group = ToObject3D(node.GetNodes(VrmlFieldNames.Children), reporter);
                    group.Name = node.Name;
                    return group;
                case "Switch":
                    // whichChoice defaults to -1, meaning no choice; any index outside the choice
                    // list gives null instead of throwing.
                    int choice = (int)node.GetNumbers(VrmlFieldNames.WhichChoice, -1)[0];
                    List<Node> choices = node.GetNodes(VrmlFieldNames.Choice);
                    return choice >= 0 && choice < choices.Count ? Convert(choices[choice], reporter) : null;
                case "LOD":
                    // Only the first level is converted, which VRML lists as the most detailed.
                    Node level = node.GetNode(VrmlFieldNames.Level);
                    return level != null ? Convert(level, reporter) : null;
                case "Shape":
                    Node faceSet = node.GetNode(VrmlFieldNames.Geometry);
                    // Only IndexedFaceSet geometry is converted; any other geometry, or one with
                    // bad indexes, drops the whole shape.
                    IndexedFaceSet geometry = faceSet != null && faceSet.TypeName == "IndexedFaceSet" ? BuildGeometry(faceSet, reporter) : null;
                    return geometry == null ? null : new MaterialObejct3D(BuildMaterial(node.GetNode(VrmlFieldNames.Appearance)), geometry) { Name = node.Name };
                default:
                    return null;
            }
        }

        /// <summary>
        /// VRML Transform, applied leftmost first: minus center, inverse scale orientation, scale,
        /// scale orientation, rotation, then center plus translation. Both translations are applied
        /// last, so they share one factor. Example with center (1,0,0) and scale 2: point (2,0,0)
        /// goes to (1,0,0), then (2,0,0), then (3,0,0).
        /// </summary>
        private static Matrix4D BuildTransform(Node node)
        {
            double[] translation = node.GetNumbers(VrmlFieldNames.Translation, 0, 0, 0);
            double[] center = node.GetNumbers(VrmlFieldNames.Center, 0, 0, 0);
            double[] rotation = node.GetNumbers(VrmlFieldNames.Rotation, 0, 0, 1, 0);
            double[] scale = node.GetNumbers(VrmlFieldNames.Scale, 1, 1, 1);
            double[] scaleOrientation = node.GetNumbers(VrmlFieldNames.ScaleOrientation, 0, 0, 1, 0);
            var scaleAxis = new Vector3D(scaleOrientation[0], scaleOrientation[1], scaleOrientation[2]);
            return Matrix4D.BuildTranslation(-center[0], -center[1], -center[2])
                * Matrix4D.BuildRotation(scaleAxis, -scaleOrientation[3])
                * Matrix4D.BuildScale(scale[0], scale[1], scale[2])
                * Matrix4D.BuildRotation(scaleAxis, scaleOrientation[3])
                * Matrix4D.BuildRotation(new Vector3D(rotation[0], rotation[1], rotation[2]), rotation[3])
                * Matrix4D.BuildTranslation(center[0] + translation[0], center[1] + translation[1], center[2] + translation[2]);
        }

        private static Material BuildMaterial(Node appearance)
        {
            // With no appearance or material, the material stays plain white; otherwise the VRML
            // defaults apply (diffuse 0.8, transparency 0, shininess 0.2).
            Node vrmlMaterial = appearance?.GetNode(VrmlFieldNames.Material);
            var material = new Material(Color.White);
            if (vrmlMaterial != null)
            {
                double[] diffuse = vrmlMaterial.GetNumbers(VrmlFieldNames.DiffuseColor, 0.8, 0.8, 0.8);
                material.Color = Color.FromArgb(ToByte(diffuse[0]), ToByte(diffuse[1]), ToByte(diffuse[2]));
                material.Transparency = (float)vrmlMaterial.GetNumbers(VrmlFieldNames.Transparency, 0)[0];
                material.SetParameter(VrmlFieldNames.Shininess, (float)vrmlMaterial.GetNumbers(VrmlFieldNames.Shininess, 0.2)[0]);
                material.Name = vrmlMaterial.Name;
            }
            Node texture = appearance?.GetNode(VrmlFieldNames.Texture);
            // Only the first URL of an ImageTexture is used; other texture node types are ignored.
            string url = texture != null && texture.TypeName == "ImageTexture" ? texture.GetStrings(VrmlFieldNames.Url).FirstOrDefault() : null;
            if (!string.IsNullOrEmpty(url))
            {
                material.DiffuseMap = new UserImageTextureSource(url);
                // The texture coordinates are in texture repetitions.
                material.TextureSize = 1;
            }
            return material;
        }

        /// <summary>
        /// Clamps to 0..1 before scaling: 0.8 gives 204, 1.5 gives 255, -0.2 gives 0.
        /// </summary>
        private static int ToByte(double component)
        {
            return (int)Math.Round(Math.Max(0, Math.Min(1, component)) * 255);
        }

        private static IndexedFaceSet BuildGeometry(Node node, ErrorReporter reporter)
        {
            // A missing Coord node gives an empty point list, which the next check rejects.
            Point3DFCollection points = ToPoints3(node.GetNode(VrmlFieldNames.Coord)?.GetNumbers(VrmlFieldNames.Point));
            var coordIndex = new Int32Collection(node.GetNumbers(VrmlFieldNames.CoordIndex).Select(i => (int)i));
            if (points.Count == 0 || coordIndex.Count == 0)
                return null;
            // A single index past the point list drops the whole shape with a warning. The -1 face
            // separators pass this check.
            if (coordIndex.Max() >= points.Count)
            {
                reporter?.Invoke(Point.Empty, ErrorKind.Warning, ResourceStrings.InvalidCoordIndexes);
                return null;
            }
            bool ccw = node.GetBool(VrmlFieldNames.Ccw, true);

            Vector3DFCollection normals = null;
            Int32Collection normalIndex = null;
            Node normal = node.GetNode(VrmlFieldNames.Normal);
            // Per-face normals (normalPerVertex false) are skipped, so normals are computed from
            // the faces instead.
            if (normal != null && node.GetBool(VrmlFieldNames.NormalPerVertex, true))
            {
                Point3DFCollection vectors = ToPoints3(normal.GetNumbers(VrmlFieldNames.Vector));
                normals = new Vector3DFCollection(vectors.Select(p => new Vector3DF(p.X, p.Y, p.Z)));
                normalIndex = Indexes(node, VrmlFieldNames.NormalIndex);
                // Without normalIndex, coordIndex indexes the normals as well, so the normals must
                // line up with the points.
                if (!IndexesFit(normalIndex ?? coordIndex, coordIndex, normals.Count))
                {
                    reporter?.Invoke(Point.Empty, ErrorKind.Warning, ResourceStrings.InvalidNormalIndexes);
                    normals = null;
                    normalIndex = null;
                }
            }

            Point2DFCollection texturePoints = null;
            Int32Collection texCoordIndex = null;
            Node texCoord = node.GetNode(VrmlFieldNames.TexCoord);
            if (texCoord != null)
            {
                double[] uv = texCoord.GetNumbers(VrmlFieldNames.Point);
                // A trailing odd number is dropped, e.g. 5 numbers give 2 points.
                texturePoints = new Point2DFCollection(Enumerable.Range(0, uv.Length / 2).Select(i => new Point2DF((float)uv[2 * i], (float)uv[2 * i + 1])));
                texCoordIndex = Indexes(node, VrmlFieldNames.TexCoordIndex);
                if (!IndexesFit(texCoordIndex ?? coordIndex, coordIndex, texturePoints.Count))
                {
                    reporter?.Invoke(Point.Empty, ErrorKind.Warning, ResourceStrings.InvalidTexCoordIndexes);
                    texturePoints = null;
                    texCoordIndex = null;
                }
            }

            var merger = new GeometryMerger(points, coordIndex, normals, normalIndex, node.GetBool(VrmlFieldNames.Solid, true), ccw, texturePoints, texCoordIndex);
            Point3DFCollection mergedPoints;
            Int32Collection indexes;
            Vector3DFCollection mergedNormals;
            Point2DFCollection mergedTexturePoints;
            merger.CombineGeometry(out mergedPoints, out indexes, out mergedNormals, out mergedTexturePoints);

            // Without texture coordinates, one default entry per point is added so the coordinate
            // lists stay the same length.
            var faces = new IndexedFaceSet(true, mergedNormals != null);
            faces.Coords.AddRange(mergedPoints);
            faces.Indexes.AddRange(indexes);
            faces.Normals?.AddRange(mergedNormals);
            faces.TextureCoords.AddRange(mergedTexturePoints ?? new Point2DFCollection(new Point2DF[mergedPoints.Count]));
            if (mergedNormals == null)
            {
                // Normals computed from the faces.
                var withNormals = new IndexedFaceSet(true, true);
                withNormals.Add(faces);
                faces = withNormals;
            }
            // Non-solid shapes are made double-sided so their back faces render too.
            if (!node.GetBool(VrmlFieldNames.Solid, true))
                faces.MakeDoubleside();
            return faces;
        }

        private static Point3DFCollection ToPoints3(double[] numbers)
        {
            // Null is treated as empty; numbers left over after the last full triple are dropped.
            numbers = numbers ?? new double[0];
            return new Point3DFCollection(Enumerable.Range(0, numbers.Length / 3).Select(i => new Point3DF((float)numbers[3 * i], (float)numbers[3 * i + 1], (float)numbers[3 * i + 2])));
        }

        private static Int32Collection Indexes(Node node, string field)
        {
            double[] numbers = node.GetNumbers(field);
            // An absent or empty field gives null, so callers fall back to coordIndex.
            return numbers.Length == 0 ? null : new Int32Collection(numbers.Select(i => (int)i));
        }

        /// <summary>
        /// Indexes fit when they split into as many faces as coordIndex, with equal vertex counts
        /// per face, and all are below count. Example: coordIndex 0 1 2 -1 3 4 5 -1 needs two
        /// three-index faces.
        /// </summary>
        private static bool IndexesFit(Int32Collection indexes, Int32Collection coordIndex, int count)
        {
            List<int[]> faces = GeometryMerger.SplitFaces(indexes, true);
            List<int[]> coordFaces = GeometryMerger.SplitFaces(coordIndex, true);
            return faces.Count == coordFaces.Count
                && faces.Zip(coordFaces, (a, b) => a.Length == b.Length).All(x => x)
                && indexes.All(i => i < count);
        }
    }
}
