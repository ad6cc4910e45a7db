/*
 * Splits indexed VRML geometry into chunks and recombines them into flat point, normal and texture
 * collections with new indices. The constructor records which inputs were present, and
 * CombineGeometry relies on those flags when it decides which outputs to build.
 */
using System.Collections.Generic;
using Priteza.Geom2D;
using Priteza.Geom3D;
using Priteza.Geom3D.Objects3d.VRML;

namespace VrmlParsing
{
	internal partial class GeometryMerger : List<GeometryChunk>
	{
		private bool hasIndices;

		private bool hasPoints;

		private bool hasNormals;

		private bool hasTexturePoints;

		public GeometryMerger(Point3DFCollection points, Int32Collection coordIndices, Vector3DFCollection normals, Int32Collection normalIndices, bool solid, bool ccw, Point2DFCollection texturePoints, Int32Collection texCoordIndices)
		{
			this.hasNormals = normals != null;
			this.hasTexturePoints = texturePoints != null;
			this.hasPoints = points != null;
			this.hasIndices = coordIndices != null;
			// Without points or coordinate indices nothing is split, so the list stays empty.
			if (!this.hasPoints || !this.hasIndices)
			{
				return;
			}
			if (this.hasNormals)
			{
				// When normal indices are absent, the coordinate indices are used in their place.
				this.SplitGeometry(points, coordIndices, normalIndices ?? coordIndices, normals, ccw);
			}
			else
			{
				this.SplitGeometry(points, coordIndices, ccw);
			}
			if (this.hasTexturePoints)
			{
				// When texture coordinate indices are absent, the coordinate indices are used in
				// their place.
				this.SplitGeometry(texturePoints, texCoordIndices ?? coordIndices, ccw);
			}
		}

		public void CombineGeometry(out Point3DFCollection points, out Int32Collection indices, out Vector3DFCollection normals, out Point2DFCollection texturePoints)
		{
			points = null;
			indices = null;
			normals = null;
			texturePoints = null;
			if (this.hasPoints)
			{
				points = new Point3DFCollection();
				for (int k = 0; k < base.Count; k++)
				{
					points.AddRange(base[k].Points);
				}
			}
			else
			{
				// With no points, every output stays null, even if normals or texture points were
				// supplied.
				return;
			}
			if (this.hasNormals)
			{
				normals = new Vector3DFCollection();
				for (int k = 0; k < base.Count; k++)
				{
					normals.AddRange(base[k].Normals);
				}
			}
			if (this.hasIndices)
			{
				indices = new Int32Collection();
				// Each chunk becomes one face with consecutive indices that match the concatenated
				// points. For example, chunks of 3 and 4 points give the faces {0,1,2} and
				// {3,4,5,6}.
				uint[][] faceIndices = new uint[base.Count][];
				uint nextIndex = 0U;
				for (int k = 0; k < base.Count; k++)
				{
					faceIndices[k] = new uint[base[k].Points.Count];
					for (int v = 0; v < base[k].Points.Count; v++)
					{
						faceIndices[k][v] = nextIndex++;
					}
				}
				// Triangulate receives these faces together with the merged point positions, and
				// its result becomes the flat index list.
				indices.AddRange(SingleIndexedfaceSet.Triangulate(faceIndices, points.ToArray()));
			}
			if (this.hasTexturePoints)
			{
				texturePoints = new Point2DFCollection();
				for (int k = 0; k < base.Count; k++)
				{
					texturePoints.AddRange(base[k].TexturePoints);
				}
			}
		}
	}
}
