/*
 * Turns polygon faces, each a list of point indices, into one flat list of triangle indices, three
 * per triangle, in the original numbering. Triangles are copied as they are; larger faces are
 * projected onto the coordinate plane their normal leans to most and ear-clipped there, with a fan
 * closing whatever is left.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom3D.Objects3d.VRML
{
    public static class SingleIndexedfaceSet
    {
        public static IEnumerable<int> Triangulate(uint[][] faces, Point3DF[] points)
        {
            var result = new List<int>();
            foreach (uint[] face in faces)
            {
                // Null faces and faces with fewer than three indices yield nothing, so the result
                // can hold fewer triangles than there are faces.
                if (face != null && face.Length >= 3)
                {
                    TriangulateFace(face, points, result);
                }
            }
            return result;
        }

        private static void TriangulateFace(uint[] face, Point3DF[] points, List<int> result)
        {
            int n = face.Length;
            // Triangles are copied without reading points or reordering their indices.
            if (n == 3)
            {
                result.Add((int)face[0]);
                result.Add((int)face[1]);
                result.Add((int)face[2]);
                return;
            }
            // Newell's normal, then the face in the plane across it, counter-clockwise.
            double nx = 0, ny = 0, nz = 0;
            for (int i = 0; i < n; i++)
            {
                Point3DF a = points[face[i]], b = points[face[(i + 1) % n]];
                nx += (a.Y - b.Y) * (a.Z + b.Z);
                ny += (a.Z - b.Z) * (a.X + b.X);
                nz += (a.X - b.X) * (a.Y + b.Y);
            }
            // The largest normal component picks the plane that keeps the projected area largest,
            // ties going to XY, then YZ; each component is twice the face's signed area in its
            // plane, so flipping v when it is negative makes the outline counter-clockwise.
            double ax = Math.Abs(nx), ay = Math.Abs(ny), az = Math.Abs(nz);
            var u = new double[n];
            var v = new double[n];
            for (int i = 0; i < n; i++)
            {
                Point3DF p = points[face[i]];
                if (az >= ax && az >= ay)
                {
                    u[i] = p.X;
                    v[i] = nz >= 0 ? p.Y : -p.Y;
                }
                else if (ax >= ay)
                {
                    u[i] = p.Y;
                    v[i] = nx >= 0 ? p.Z : -p.Z;
                }
                else
                {
                    u[i] = p.Z;
                    v[i] = ny >= 0 ? p.X : -p.X;
                }
            }
            var remaining = new List<int>();
            for (int i = 0; i < n; i++)
            {
                remaining.Add(i);
            }
            bool found = true;
            // Each pass clips one ear and restarts from the first vertex; it stops at three
            // vertices or after a full pass finds no ear.
            while (remaining.Count > 3 && found)
            {
                found = false;
                for (int k = 0; k < remaining.Count; k++)
                {
                    int prev = remaining[(k + remaining.Count - 1) % remaining.Count], cur = remaining[k], next = remaining[(k + 1) % remaining.Count];
                    // An ear needs a strict left turn at cur (a convex corner) and no other
                    // remaining vertex inside or on its triangle. For the square (0,0), (1,0),
                    // (1,1), (0,1) the first ear is 3, 0, 1, leaving 1, 2, 3.
                    if (Cross(u, v, prev, cur, next) <= 0 || ContainsOther(u, v, remaining, prev, cur, next))
                    {
                        continue;
                    }
                    result.Add((int)face[prev]);
                    result.Add((int)face[cur]);
                    result.Add((int)face[next]);
                    remaining.RemoveAt(k);
                    found = true;
                    break;
                }
            }
            // What no ear could take (degenerate or self-crossing faces) is closed as a fan.
            for (int k = 1; k + 1 < remaining.Count; k++)
            {
                // With exactly three left this adds the last triangle, 1, 2, 3 in the square
                // example.
                result.Add((int)face[remaining[0]]);
                result.Add((int)face[remaining[k]]);
                result.Add((int)face[remaining[k + 1]]);
            }
        }

        private static double Cross(double[] u, double[] v, int a, int b, int c)
        {
            // Twice the signed area of triangle a, b, c in the (u, v) plane: positive for a left
            // turn, zero when collinear.
            return (u[b] - u[a]) * (v[c] - v[a]) - (v[b] - v[a]) * (u[c] - u[a]);
        }

        private static bool ContainsOther(double[] u, double[] v, List<int> remaining, int a, int b, int c)
        {
            foreach (int p in remaining)
            {
                if (p == a || p == b || p == c)
                {
                    continue;
                }
                // The >= tests count points on an edge as inside, so a collinear vertex or one
                // repeating a corner's position blocks the ear.
                if (Cross(u, v, a, b, p) >= 0 && Cross(u, v, b, c, p) >= 0 && Cross(u, v, c, a, p) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
