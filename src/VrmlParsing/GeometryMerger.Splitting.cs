using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace VrmlParsing
{
    internal partial class GeometryMerger
    {
        /// <summary>
        /// Normals pair with chunks by position from the start of the list, so the normal indices
        /// must list faces in the same order as the coordinate indices. Faces beyond either count
        /// are dropped.
        /// </summary>
        private void SplitGeometry(Point3DFCollection points, Int32Collection coordIndices, Int32Collection normalIndices, Vector3DFCollection normals, bool ccw)
        {
            this.SplitGeometry(points, coordIndices, ccw);
            List<int[]> faces = SplitFaces(normalIndices, ccw);
            for (int k = 0; k < base.Count && k < faces.Count; k++)
            {
                base[k].Normals = new Vector3DFCollection(faces[k].Select(i => normals[i]));
            }
        }

        private void SplitGeometry(Point3DFCollection points, Int32Collection coordIndices, bool ccw)
        {
            foreach (int[] face in SplitFaces(coordIndices, ccw))
            {
                base.Add(new GeometryChunk { Points = new Point3DFCollection(face.Select(i => points[i])) });
            }
        }

        private void SplitGeometry(Point2DFCollection texturePoints, Int32Collection indices, bool ccw)
        {
            List<int[]> faces = SplitFaces(indices, ccw);
            for (int k = 0; k < base.Count && k < faces.Count; k++)
            {
                base[k].TexturePoints = new Point2DFCollection(faces[k].Select(i => texturePoints[i]));
            }
        }

        /// <summary>
        /// Any negative index ends a face. Empty faces are skipped, and a clockwise face is
        /// reversed. Example: [0,1,2,-1,3,4,5] gives [0,1,2] and [3,4,5]; with ccw false it gives
        /// [2,1,0] and [5,4,3].
        /// </summary>
        internal static List<int[]> SplitFaces(IList<int> indices, bool ccw)
        {
            var faces = new List<int[]>();
            var face = new List<int>();
            // Runs one step past the end so that a last face without a terminator is still
            // emitted.
            for (int i = 0; i <= indices.Count; i++)
            {
                if (i < indices.Count && indices[i] >= 0)
                {
                    face.Add(indices[i]);
                    continue;
                }
                if (face.Count > 0)
                {
                    if (!ccw)
                    {
                        face.Reverse();
                    }
                    faces.Add(face.ToArray());
                }
                face.Clear();
            }
            return faces;
        }
    }
}
