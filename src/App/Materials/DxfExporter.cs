/*
 * Writes scene geometry to an ASCII DXF file made only of 3DFACE entities. Each Export overload
 * decides what a LevelGeometryAccepter collects: murals, a group, one element, or the current
 * level. Write then emits one face for every collected index triple.
 */
using System;
using System.Globalization;
using System.IO;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Common;
using Priteza.Geom3D;

namespace App.Materials
{
    internal static class DxfExporter
    {
        public static void Export(string fileName, MuralCollection murals)
        {
            Write(fileName, accepter => accepter.ProcessMurals(murals));
        }

        public static void Export(string fileName, GroupObject group)
        {
            Write(fileName, accepter => accepter.ProcessGroupObject(group));
        }

        public static void Export(string fileName, object whole)
        {
            // Anything that is not an AbstractChild, null included, falls back to exporting the
            // current level.
            AbstractChild element = whole as AbstractChild;
            if (element != null)
            {
                Write(fileName, accepter => accepter.ProcessElement(element));
            }
            else
            {
                Write(fileName, accepter => accepter.ProcessCurrentLevel());
            }
        }

        private static void Write(string fileName, Action<LevelGeometryAccepter> collect)
        {
            LevelGeometryAccepter accepter = new LevelGeometryAccepter();
            // Set before collect runs, so it applies to all the geometry gathered.
            accepter.DisableTessellation();
            collect(accepter);
            using (StreamWriter writer = new StreamWriter(fileName, false, System.Text.Encoding.ASCII))
            {
                writer.Write("0\nSECTION\n2\nENTITIES\n");
                foreach (Dxf3DObjects mesh in accepter.CollectedObjects)
                {
                    // Indexes are read as triangles; one or two leftover indexes that do not
                    // complete a triple are skipped.
                    for (int i = 0; i + 2 < mesh.Indexes.Length; i += 3)
                    {
                        writer.Write("0\n3DFACE\n8\n" + mesh.Layer + "\n");
                        for (int corner = 0; corner < 4; corner++)
                        {
                            // A 3DFACE needs four corners, and Math.Min repeats the third index
                            // for corner 3: corners 0 to 3 read i, i+1, i+2, i+2.
                            Point3DF p = mesh.Points[mesh.Indexes[i + Math.Min(corner, 2)]];
                            // Group codes 10+corner, 20+corner and 30+corner carry the
                            // coordinates, with the point's Z written as DXF Y and its Y as DXF Z;
                            // the invariant culture keeps '.' as the decimal separator.
                            writer.Write(string.Format(CultureInfo.InvariantCulture, "{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n", 10 + corner, p.X, 20 + corner, p.Z, 30 + corner, p.Y));
                        }
                    }
                }
                writer.Write("0\nENDSEC\n0\nEOF\n");
            }
        }
    }
}
