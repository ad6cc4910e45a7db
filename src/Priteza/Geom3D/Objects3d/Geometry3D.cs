/*
 * An abstract base for meshes stored as float coordinates plus an integer index list. GetPoint
 * widens one coordinate to double, and GetBoundingBox runs every coordinate through a transform's
 * matrix into a BoundingBox. Subclasses supply ApplyTransform and Clone.
 */
using System;

namespace Priteza.Geom3D.Objects3d
{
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

        public BoundingBox GetBoundingBox(ITransform3D transform)
        {
            var box = new BoundingBox();
            // A null transform means identity. Every coordinate is included, indexed or not; with
            // no coordinates the box is empty.
            Matrix4D matrix = transform?.BuildMatrix() ?? new Matrix4D();
            for (int i = 0; i < Coords.Count; i++)
            {
                box.Add(matrix.Transform(GetPoint(i)));
            }
            return box;
        }

        public abstract void ApplyTransform(Matrix4D matrix);

        public abstract Geometry3D Clone();
    }
}
