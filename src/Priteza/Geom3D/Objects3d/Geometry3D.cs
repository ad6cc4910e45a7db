using System;

namespace Priteza.Geom3D.Objects3d
{
    /// <summary>A triangle mesh: Coords are the vertices, each three Indexes one triangle (counter-clockwise seen from its front).</summary>
    [Serializable]
    public abstract class Geometry3D
    {
        protected Geometry3D()
        {
            Coords = new Point3DFCollection();
            Indexes = new Int32Collection();
        }

        public Point3DFCollection Coords { get; protected set; }

        public Int32Collection Indexes { get; protected set; }

        public Point3D GetPoint(int vertex)
        {
            Point3DF p = Coords[vertex];
            return new Point3D(p.X, p.Y, p.Z);
        }

        /// <summary>The box around the vertices moved by <paramref name="transform"/>.</summary>
        public BoundingBox GetBoundingBox(ITransform3D transform)
        {
            var box = new BoundingBox();
            Matrix4D matrix = transform?.BuildMatrix() ?? new Matrix4D();
            for (int i = 0; i < Coords.Count; i++)
            {
                box.Add(matrix.Transform(GetPoint(i)));
            }
            return box;
        }

        /// <summary>Moves the vertices (and what depends on them) by <paramref name="matrix"/>.</summary>
        public abstract void ApplyTransform(Matrix4D matrix);

        public abstract Geometry3D Clone();
    }
}
