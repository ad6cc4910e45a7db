/*
 * Static geometry helpers for 3D tools. They compute the border lines of a rectangle laid on a
 * curved surface, extrude a 2D area between two offsets of a plane with optional caps, push mesh
 * vertices out along their normals, and extract a triangle mesh's outline edges. The methods share
 * no state.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D.Gui
{
    public static class BaseTool3D
    {
        /// <summary>
        /// Bounds are in the surface's unrolled 2D space, where X runs along the parts laid end to
        /// end. The method returns a top and a bottom segment for each part the bounds overlap,
        /// then the two vertical sides at MinX and MaxX.
        /// </summary>
        public static List<StreightLine3D> GetCurvedSurfaceBorderLines(CurvedSurface surface, Rectangle2D bounds)
        {
            List<StreightLine3D> lines = new List<StreightLine3D>();
            double shiftX = 0;
            foreach (CurvedSurfacePart part in surface.Parts)
            {
                // Clips the part's X range to the bounds. Parts of length 100 and 200 with bounds
                // X 50 to 180 give 50 to 100 on the first part and 100 to 180 on the second.
                double x0 = Math.Max(shiftX, bounds.MinX), x1 = Math.Min(shiftX + part.RealLength, bounds.MaxX);
                if (x1 > x0)
                {
                    // The plane is taken at the middle of the clipped range, so a segment ending
                    // on a joint uses its own part's plane.
                    Plane plane = surface.GetPlaneAt(new Point2D((x0 + x1) / 2, bounds.MinY));
                    lines.Add(new StreightLine3D(plane.TransformTo3D(new Point2D(x0, bounds.MinY)), plane.TransformTo3D(new Point2D(x1, bounds.MinY))));
                    lines.Add(new StreightLine3D(plane.TransformTo3D(new Point2D(x0, bounds.MaxY)), plane.TransformTo3D(new Point2D(x1, bounds.MaxY))));
                }
                shiftX += part.RealLength;
            }
            foreach (double x in new[] { bounds.MinX, bounds.MaxX })
            {
                lines.Add(new StreightLine3D(surface.TransformTo3D(new Point2D(x, bounds.MinY)), surface.TransformTo3D(new Point2D(x, bounds.MaxY))));
            }
            return lines;
        }

        public static IndexedFaceSet ExtrudeWithCaps(Plane plane, Area area, double from, double to, bool capFrom, bool capTo)
        {
            IndexedFaceSet result = new IndexedFaceSet(false);
            // The from and to offsets are applied to clones, so the passed plane itself is not
            // shifted.
            Plane bottom = plane.Clone();
            bottom.Shift(from);
            Plane top = plane.Clone();
            top.Shift(to);
            if (capFrom)
            {
                result.AddShape(area, bottom, true, 1.0);
            }
            if (capTo)
            {
                result.AddShape(area, top, false, 1.0);
            }
            foreach (Point2D[] polygon in area.Polygons)
            {
                // Shoelace sum, twice the signed area: the square (0,0), (1,0), (1,1), (0,1) gives
                // 0 + 1 + 1 + 0 = 2, which is positive for counter-clockwise order.
                double signedArea = 0;
                for (int i = 0; i < polygon.Length; i++)
                {
                    Point2D a = polygon[i], b = polygon[(i + 1) % polygon.Length];
                    signedArea += a.X * b.Y - b.X * a.Y;
                }
                for (int i = 0; i < polygon.Length; i++)
                {
                    Point2D a = polygon[i], b = polygon[(i + 1) % polygon.Length];
                    // Clockwise rings have each edge reversed, so side quads get the same winding
                    // whichever way a ring runs.
                    if (signedArea < 0)
                    {
                        Point2D t = a;
                        a = b;
                        b = t;
                    }
                    result.AddPolygon(new[] { bottom.TransformTo3D(a), bottom.TransformTo3D(b), top.TransformTo3D(b), top.TransformTo3D(a) }, null);
                }
            }
            return result;
        }

        public static void EnlagreByNormals(IndexedFaceSet geometry, float distance)
        {
            Vector3D[] normals = new Vector3D[geometry.Coords.Count];
            // Stored normals are used only when there is one per coordinate; otherwise each
            // triangle's normal is added to its three vertices.
            if (geometry.HasNormals && geometry.Normals.Count == normals.Length)
            {
                for (int i = 0; i < normals.Length; i++)
                {
                    normals[i] = new Vector3D(geometry.Normals[i].X, geometry.Normals[i].Y, geometry.Normals[i].Z);
                }
            }
            else
            {
                // Trailing indexes that do not make a full triangle are ignored.
                for (int t = 0; t + 2 < geometry.Indexes.Count; t += 3)
                {
                    int a = geometry.Indexes[t], b = geometry.Indexes[t + 1], c = geometry.Indexes[t + 2];
                    Vector3D n = IndexedFaceSet.GetNormal(geometry.GetPoint(a), geometry.GetPoint(b), geometry.GetPoint(c));
                    normals[a] += n;
                    normals[b] += n;
                    normals[c] += n;
                }
            }
            for (int i = 0; i < normals.Length; i++)
            {
                Vector3D n = normals[i];
                // A vertex with no triangle, or whose summed normals cancel, stays where it is
                // instead of normalizing a zero vector.
                if (n.Length() < 1e-12)
                {
                    continue;
                }
                n.Normalize();
                // Moves the vertex along the unit normal by distance; a negative distance moves it
                // the opposite way.
                Point3D p = geometry.GetPoint(i) + n * distance;
                geometry.Coords[i] = new Point3DF((float)p.X, (float)p.Y, (float)p.Z);
            }
        }

        // The outline edges of the mesh: edges of one triangle only, and edges where the two triangles' normals differ
        // by more than angle (radians). Vertices at the same place count as one.
        public static List<StreightLine3D> CalculateEdgeLines(IndexedFaceSet geometry, float angle)
        {
            // Welds vertices by position rounded to hundredths: X values 0.996 and 1.004 both give
            // key 100 and share an id, while 1.006 gives 101.
            Dictionary<Tuple<long, long, long>, int> positions = new Dictionary<Tuple<long, long, long>, int>();
            int[] ids = new int[geometry.Coords.Count];
            for (int i = 0; i < ids.Length; i++)
            {
                Point3DF p = geometry.Coords[i];
                Tuple<long, long, long> key = Tuple.Create((long)Math.Round(p.X * 100), (long)Math.Round(p.Y * 100), (long)Math.Round(p.Z * 100));
                int id;
                if (!positions.TryGetValue(key, out id))
                {
                    id = positions.Count;
                    positions.Add(key, id);
                }
                ids[i] = id;
            }
            Dictionary<Tuple<int, int>, List<Vector3D>> edges = new Dictionary<Tuple<int, int>, List<Vector3D>>();
            Dictionary<Tuple<int, int>, StreightLine3D> lines = new Dictionary<Tuple<int, int>, StreightLine3D>();
            for (int t = 0; t + 2 < geometry.Indexes.Count; t += 3)
            {
                int[] v = { geometry.Indexes[t], geometry.Indexes[t + 1], geometry.Indexes[t + 2] };
                Vector3D normal = IndexedFaceSet.GetNormal(geometry.GetPoint(v[0]), geometry.GetPoint(v[1]), geometry.GetPoint(v[2]));
                for (int k = 0; k < 3; k++)
                {
                    int a = v[k], b = v[(k + 1) % 3];
                    // Edges whose two ends weld to one id are degenerate and are skipped.
                    if (ids[a] == ids[b])
                    {
                        continue;
                    }
                    // Ordering the ids makes both directions of an edge share one entry.
                    Tuple<int, int> key = Tuple.Create(Math.Min(ids[a], ids[b]), Math.Max(ids[a], ids[b]));
                    List<Vector3D> normals;
                    if (!edges.TryGetValue(key, out normals))
                    {
                        normals = new List<Vector3D>();
                        edges.Add(key, normals);
                        lines.Add(key, new StreightLine3D(geometry.GetPoint(a), geometry.GetPoint(b)));
                    }
                    // One normal is added per triangle using the edge, so three triangles sharing
                    // an edge leave three normals.
                    normals.Add(normal);
                }
            }
            List<StreightLine3D> result = new List<StreightLine3D>();
            foreach (KeyValuePair<Tuple<int, int>, List<Vector3D>> edge in edges)
            {
                List<Vector3D> normals = edge.Value;
                // An edge of a single triangle is an outline. Otherwise every pair of normals is
                // compared, and any pair further apart than angle marks it, stopping at the first
                // such pair.
                bool outline = normals.Count == 1;
                for (int i = 0; i < normals.Count && !outline; i++)
                {
                    for (int j = i + 1; j < normals.Count && !outline; j++)
                    {
                        outline = normals[i].GetAngle(normals[j]) > angle;
                    }
                }
                if (outline)
                {
                    result.Add(lines[edge.Key]);
                }
            }
            return result;
        }
    }
}
