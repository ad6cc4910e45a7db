using System;
using Priteza.Geom2D;
using Priteza.Geom3D.Objects3d;

namespace Priteza.Geom3D
{
    public static class TextureCoordinateBuilder
    {
        // Box mapping: each vertex takes the box face its normal points to most and gets coordinates across that face,
        // one texture repetition per box side: length along Y, width along X, height along Z (mm). The box is turned by
        // the rotations (radians, about X, then Y, then Z) and placed at the translation. A set without texture
        // coordinates is left as it is.
        public static void ApplyBoxMapping(IndexedFaceSet faces, double length, double width, double height, double rotationX, double rotationY, double rotationZ, double translationX, double translationY, double translationZ)
        {
            if (faces.TextureCoords == null)
                return;
            Matrix4D rotation = Matrix4D.BuildRotationX(rotationX) * Matrix4D.BuildRotationY(rotationY) * Matrix4D.BuildRotationZ(rotationZ);
            Matrix4D toBox = (rotation * Matrix4D.BuildTranslation(translationX, translationY, translationZ)).Inverse;
            Matrix4D normalToBox = rotation.Inverse;
            Vector3D[] normals = VertexNormals(faces);
            length = length != 0 ? length : 1;
            width = width != 0 ? width : 1;
            height = height != 0 ? height : 1;
            faces.TextureCoords.Clear();
            for (int i = 0; i < faces.Coords.Count; i++)
            {
                Point3D p = toBox.Transform(faces.GetPoint(i));
                Vector3D n = normalToBox.Transform(normals[i]);
                double ax = Math.Abs(n.X), ay = Math.Abs(n.Y), az = Math.Abs(n.Z);
                double u, v;
                if (ax >= ay && ax >= az)
                {
                    u = Math.Sign(n.X) * p.Y / length;
                    v = p.Z / height;
                }
                else if (ay >= az)
                {
                    u = -Math.Sign(n.Y) * p.X / width;
                    v = p.Z / height;
                }
                else
                {
                    u = Math.Sign(n.Z) * p.X / width;
                    v = p.Y / length;
                }
                faces.TextureCoords.Add(new Point2DF((float)u, (float)v));
            }
        }

        private static Vector3D[] VertexNormals(IndexedFaceSet faces)
        {
            var normals = new Vector3D[faces.Coords.Count];
            if (faces.Normals != null && faces.Normals.Count == normals.Length)
            {
                for (int i = 0; i < normals.Length; i++)
                    normals[i] = new Vector3D(faces.Normals[i].X, faces.Normals[i].Y, faces.Normals[i].Z);
                return normals;
            }
            for (int i = 0; i + 2 < faces.Indexes.Count; i += 3)
            {
                int a = faces.Indexes[i], b = faces.Indexes[i + 1], c = faces.Indexes[i + 2];
                Vector3D n = IndexedFaceSet.GetNormal(faces.GetPoint(a), faces.GetPoint(b), faces.GetPoint(c));
                normals[a] += n;
                normals[b] += n;
                normals[c] += n;
            }
            return normals;
        }
    }
}
