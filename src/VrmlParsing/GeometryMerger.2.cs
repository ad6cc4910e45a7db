using System.Collections.Generic;
using System.Linq;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace VrmlParsing
{
    internal partial class GeometryMerger
    {
        /// <summary>One chunk a face of <paramref name="coordIndices"/>, with the face's points and the normals its normal indices pick.</summary>
        private void SplitGeometry(Point3DFCollection points, Int32Collection coordIndices, Int32Collection normalIndices, Vector3DFCollection normals, bool ccw)
        {
            this.SplitGeometry(points, coordIndices, ccw);
            List<int[]> faces = SplitFaces(normalIndices, ccw);
            for (int k = 0; k < base.Count && k < faces.Count; k++)
            {
                base[k].Normals = new Vector3DFCollection(faces[k].Select(i => normals[i]));
            }
        }

        /// <summary>One chunk a face of <paramref name="coordIndices"/> (faces split at -1), with the face's points.</summary>
        private void SplitGeometry(Point3DFCollection points, Int32Collection coordIndices, bool ccw)
        {
            foreach (int[] face in SplitFaces(coordIndices, ccw))
            {
                base.Add(new GeometryChunk { Points = new Point3DFCollection(face.Select(i => points[i])) });
            }
        }

        /// <summary>Gives each chunk the texture points its face's texture indices pick.</summary>
        private void SplitGeometry(Point2DFCollection texturePoints, Int32Collection indices, bool ccw)
        {
            List<int[]> faces = SplitFaces(indices, ccw);
            for (int k = 0; k < base.Count && k < faces.Count; k++)
            {
                base[k].TexturePoints = new Point2DFCollection(faces[k].Select(i => texturePoints[i]));
            }
        }

        /// <summary>The faces of an index list (each ends at -1 or at the end), turned round when not counter-clockwise.</summary>
        internal static List<int[]> SplitFaces(IList<int> indices, bool ccw)
        {
            var faces = new List<int[]>();
            var face = new List<int>();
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
