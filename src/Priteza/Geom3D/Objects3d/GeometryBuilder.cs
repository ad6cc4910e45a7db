/*
 * Builds IndexedFaceSet meshes: axis-aligned boxes, square bars between two points, ellipsoids,
 * flat discs, and bars extruded from a quadrilateral on a plane. Boxes go through AddBox, which
 * emits six quads via AddQuad; their texture coordinates are edge lengths in model units rather
 * than 0 to 1. The curved shapes add vertices with normals and texture coordinates, then triangles
 * by index.
 */
using System;
using Priteza.Geom2D;

namespace Priteza.Geom3D.Objects3d
{
    public static class GeometryBuilder
    {
        public static IndexedFaceSet BuildBox(BoundingBox box, bool withTextureCoords, bool doubleSided)
        {
            var result = new IndexedFaceSet(withTextureCoords);
            // Null or empty input gives an empty mesh that still has the requested texture
            // setting.
            if (box == null || box.IsEmpty)
            {
                return result;
            }
            var origin = new Point3D(box.MinX, box.MinY, box.MinZ);
            AddBox(result, origin, Vector3D.OrtX * box.SizeX, Vector3D.OrtY * box.SizeY, Vector3D.OrtZ * box.SizeZ);
            if (doubleSided)
            {
                result.MakeDoubleside();
            }
            return result;
        }

        public static IndexedFaceSet BuildParallelepiped(Point3D start, Point3D end, Vector3D normal, double width)
        {
            var result = new IndexedFaceSet(false);
            Vector3D along = end - start;
            // A zero-length bar has no direction, so an empty mesh is returned.
            if (along.Length() == 0)
            {
                return result;
            }
            Vector3D unit = along / along.Length();
            // Removes the part of normal along the bar (a dot product), leaving a vector across
            // it. If normal runs along the bar, a fallback perpendicular built from OrtZ or OrtX
            // is used.
            Vector3D across = normal - unit * (normal * unit);
            if (across.Length() < 1e-9)
            {
                across = Math.Abs(unit.Z) < 0.9 ? Vector3D.OrtZ.VectorProduct(unit) : Vector3D.OrtX.VectorProduct(unit);
            }
            across.Normalize();
            Vector3D side = unit.VectorProduct(across);
            across *= width;
            side *= width;
            // The cross-section is a width × width square centred on the start-end line, extruded
            // along the full length.
            AddBox(result, start - across / 2 - side / 2, across, side, along);
            return result;
        }

        public static IndexedFaceSet BuildElipse(double radiusX, double radiusY, double radiusZ, bool doubleSided)
        {
            const int slices = 16, stacks = 10;
            var result = new IndexedFaceSet(true);
            // Latitude rings run from -PI/2 to PI/2, each with slices + 1 vertices. The last
            // vertex repeats the first position with texture u 1, giving 11 × 17 = 187 vertices.
            for (int j = 0; j <= stacks; j++)
            {
                double theta = Math.PI * j / stacks - Math.PI / 2;
                for (int i = 0; i <= slices; i++)
                {
                    double phi = 2 * Math.PI * i / slices;
                    var unit = new Vector3D(Math.Cos(theta) * Math.Cos(phi), Math.Cos(theta) * Math.Sin(phi), Math.Sin(theta));
                    // The ellipsoid's surface normal is the unit direction divided per axis by the
                    // radii, then normalized.
                    var normal = new Vector3D(unit.X / radiusX, unit.Y / radiusY, unit.Z / radiusZ);
                    normal.Normalize();
                    result.AddVertex(new Point3D(unit.X * radiusX, unit.Y * radiusY, unit.Z * radiusZ), normal, new Point2D((double)i / slices, (double)j / stacks));
                }
            }
            for (int j = 0; j < stacks; j++)
            {
                for (int i = 0; i < slices; i++)
                {
                    // a and b are the same column in neighbouring rings. Each cell gives two
                    // triangles, 16 × 10 × 2 = 320 in all.
                    int a = j * (slices + 1) + i, b = a + slices + 1;
                    result.AddTriangle(a, a + 1, b + 1);
                    result.AddTriangle(a, b + 1, b);
                }
            }
            if (doubleSided)
            {
                result.MakeDoubleside();
            }
            return result;
        }

        public static IndexedFaceSet BuildCircle(double radius, int segments, bool doubleSided)
        {
            var result = new IndexedFaceSet(true);
            // Fewer than 3 segments cannot enclose an area, so 3 is the minimum.
            segments = Math.Max(3, segments);
            int center = result.AddVertex(Point3D.Zero, Vector3D.OrtZ, new Point2D(0.5, 0.5));
            for (int i = 0; i < segments; i++)
            {
                double angle = 2 * Math.PI * i / segments;
                double x = Math.Cos(angle), y = Math.Sin(angle);
                result.AddVertex(new Point3D(x * radius, y * radius, 0), Vector3D.OrtZ, new Point2D(0.5 + x / 2, 0.5 + y / 2));
                // A fan from the centre, where the modulo closes the last triangle. Example: with
                // the centre at index 0 and the rim following it, 4 segments give (0,1,2),
                // (0,2,3), (0,3,4) and (0,4,1).
                result.AddTriangle(center, center + 1 + i, center + 1 + (i + 1) % segments);
            }
            if (doubleSided)
            {
                result.MakeDoubleside();
            }
            return result;
        }

        public static void AddBarToFaceset(Plane plane, IndexedFaceSet faceSet, Point2D bottomLeft, Point2D topLeft, Point2D topRight, Point2D bottomRight, double depth, double textureSize)
        {
            // Texture coordinates are model units over textureSize, so the texture repeats every
            // textureSize; a value of 0 or below means one repeat per unit.
            double scale = textureSize > 0 ? textureSize : 1;
            Point2D[] outline = { bottomLeft, bottomRight, topRight, topLeft };
            Vector3D normal = plane.Normal;
            normal.Normalize();
            // The far face lies depth along the normalized plane normal.
            Vector3D offset = normal * depth;
            var front = new Point3D[4];
            var back = new Point3D[4];
            var uv = new Point2D[4];
            for (int i = 0; i < 4; i++)
            {
                front[i] = plane.TransformTo3D(outline[i]);
                back[i] = front[i] + offset;
                uv[i] = new Point2D(outline[i].X / scale, outline[i].Y / scale);
            }
            // The quadrilateral runs counter-clockwise about the Normal; the near face looks against it.
            faceSet.AddPolygon(new[] { front[0], front[3], front[2], front[1] }, new[] { uv[0], uv[3], uv[2], uv[1] });
            // The far face keeps the outline order, the reverse of the near face.
            faceSet.AddPolygon(back, uv);
            for (int i = 0; i < 4; i++)
            {
                int j = (i + 1) % 4;
                double length = outline[i].Distance(outline[j]) / scale;
                // On the side faces, u runs along the edge and v across the depth, both scaled
                // like the other faces.
                faceSet.AddPolygon(new[] { front[i], front[j], back[j], back[i] },
                    new[] { new Point2D(0, 0), new Point2D(length, 0), new Point2D(length, depth / scale), new Point2D(0, depth / scale) });
            }
        }

        internal static void AddBox(IndexedFaceSet faceSet, Point3D origin, Vector3D a, Vector3D b, Vector3D c)
        {
            // If a × b points against c, the frame is left-handed. Swapping a and b makes it
            // right-handed, so every quad has the same orientation relative to the box.
            if (a.VectorProduct(b) * c < 0)
            {
                Vector3D t = a;
                a = b;
                b = t;
            }
            Point3D o = origin, oa = o + a, ob = o + b, oc = o + c, oab = oa + b, oac = oa + c, obc = ob + c, oabc = oab + c;
            // Emits the face spanned by a and b at origin, then the opposite face, then the four
            // side faces. Each quad's texture size is its two edge lengths.
            AddQuad(faceSet, o, ob, oab, oa, b.Length(), a.Length());
            AddQuad(faceSet, oc, oac, oabc, obc, a.Length(), b.Length());
            AddQuad(faceSet, o, oa, oac, oc, a.Length(), c.Length());
            AddQuad(faceSet, oab, ob, obc, oabc, a.Length(), c.Length());
            AddQuad(faceSet, ob, o, oc, obc, b.Length(), c.Length());
            AddQuad(faceSet, oa, oab, oabc, oac, b.Length(), c.Length());
        }

        private static void AddQuad(IndexedFaceSet faceSet, Point3D p0, Point3D p1, Point3D p2, Point3D p3, double width, double height)
        {
            faceSet.AddPolygon(new[] { p0, p1, p2, p3 }, new[] { new Point2D(0, 0), new Point2D(width, 0), new Point2D(width, height), new Point2D(0, height) });
        }
    }
}
