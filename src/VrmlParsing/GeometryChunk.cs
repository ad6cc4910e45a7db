/*
 * A mutable holder for one piece of split geometry: its points, plus optional normals and texture
 * coordinates. GeometryMerger fills these chunks and later concatenates their contents in list
 * order.
 */
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace VrmlParsing
{
	internal class GeometryChunk
	{
		private Point3DFCollection points;

		private Vector3DFCollection normals;

		private Point2DFCollection texturePoints;

		public Point3DFCollection Points
		{
			get
			{
				return this.points;
			}
			set
			{
				this.points = value;
			}
		}

		public Vector3DFCollection Normals
		{
			get
			{
				return this.normals;
			}
			set
			{
				this.normals = value;
			}
		}

		public Point2DFCollection TexturePoints
		{
			get
			{
				return this.texturePoints;
			}
			set
			{
				this.texturePoints = value;
			}
		}

		public GeometryChunk()
		{
		}
	}
}
