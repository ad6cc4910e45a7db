/*
 * An axis-aligned box in double coordinates, grown point by point or box by box. A default box is
 * empty, with infinite minima above maxima, so the first Add sets both bounds. Empty boxes report
 * size 0, centre Zero and no corners, and never intersect. Transform maps the eight corners and
 * wraps them in a new box.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Geom3D.Objects3d
{
    [Serializable]
    public class BoundingBox : ICloneable
    {
        public BoundingBox()
        {
            // This is the empty marker: any real coordinate passed to Add replaces both
            // infinities.
            MinX = MinY = MinZ = double.PositiveInfinity;
            MaxX = MaxY = MaxZ = double.NegativeInfinity;
        }

        public BoundingBox(double sizeX, double sizeY, double sizeZ) : this(0, 0, 0, sizeX, sizeY, sizeZ)
        {
        }

        public BoundingBox(double minX, double minY, double minZ, double maxX, double maxY, double maxZ)
        {
            // Orders each axis, so arguments may come either way round. Example: minX 5 and maxX 1
            // give 1 to 5.
            MinX = Math.Min(minX, maxX);
            MinY = Math.Min(minY, maxY);
            MinZ = Math.Min(minZ, maxZ);
            MaxX = Math.Max(minX, maxX);
            MaxY = Math.Max(minY, maxY);
            MaxZ = Math.Max(minZ, maxZ);
        }

        public double MinX { get; set; }
        public double MinY { get; set; }
        public double MinZ { get; set; }
        public double MaxX { get; set; }
        public double MaxY { get; set; }
        public double MaxZ { get; set; }

        public bool IsEmpty
        {
            // Written as a negation so that NaN in any bound also counts as empty; a single point,
            // with min equal to max, does not.
            get { return !(MinX <= MaxX && MinY <= MaxY && MinZ <= MaxZ); }
        }

        public double SizeX
        {
            // Returns 0 rather than the infinite difference an empty box would give.
            get { return IsEmpty ? 0 : MaxX - MinX; }
        }

        public double SizeY
        {
            get { return IsEmpty ? 0 : MaxY - MinY; }
        }

        public double SizeZ
        {
            get { return IsEmpty ? 0 : MaxZ - MinZ; }
        }

        /// <summary>
        /// There is no empty check here, so an empty box yields infinite coordinates.
        /// </summary>
        public Point3D Min
        {
            get { return new Point3D(MinX, MinY, MinZ); }
        }

        public Point3D Max
        {
            get { return new Point3D(MaxX, MaxY, MaxZ); }
        }

        public Point3D CenterPoint
        {
            get { return IsEmpty ? Point3D.Zero : new Point3D((MinX + MaxX) / 2, (MinY + MaxY) / 2, (MinZ + MaxZ) / 2); }
        }

        public IEnumerable<Point3D> CornerPoints
        {
            get
            {
                if (IsEmpty)
                {
                    yield break;
                }
                // The bottom ring comes first, then the top. Each ring goes round MinX/MinY,
                // MaxX/MinY, MaxX/MaxY, MinX/MaxY.
                foreach (double z in new[] { MinZ, MaxZ })
                {
                    yield return new Point3D(MinX, MinY, z);
                    yield return new Point3D(MaxX, MinY, z);
                    yield return new Point3D(MaxX, MaxY, z);
                    yield return new Point3D(MinX, MaxY, z);
                }
            }
        }

        public void Add(Point3D point)
        {
            // Points whose IsNaN reports true are skipped, so they cannot poison the bounds.
            if (point.IsNaN())
            {
                return;
            }
            MinX = Math.Min(MinX, point.X);
            MinY = Math.Min(MinY, point.Y);
            MinZ = Math.Min(MinZ, point.Z);
            MaxX = Math.Max(MaxX, point.X);
            MaxY = Math.Max(MaxY, point.Y);
            MaxZ = Math.Max(MaxZ, point.Z);
        }

        public void Add(BoundingBox box)
        {
            if (box == null || box.IsEmpty)
            {
                return;
            }
            // Min and Max are opposite corners, so adding both covers the whole box.
            Add(box.Min);
            Add(box.Max);
        }

        public void Translate(Vector3D offset)
        {
            // Infinite bounds stay infinite, so an empty box stays empty without a check.
            MinX += offset.X;
            MaxX += offset.X;
            MinY += offset.Y;
            MaxY += offset.Y;
            MinZ += offset.Z;
            MaxZ += offset.Z;
        }

        public void Translate(Point3D offset)
        {
            Translate(offset.GetVector());
        }

        public void Enlarge(double distance)
        {
            if (IsEmpty)
            {
                return;
            }
            // A negative distance shrinks the box; past half a size, min passes max and the box
            // becomes empty.
            MinX -= distance;
            MinY -= distance;
            MinZ -= distance;
            MaxX += distance;
            MaxY += distance;
            MaxZ += distance;
        }

        public bool Intersects(BoundingBox other)
        {
            // Touching faces count, since the tests use <=.
            return other != null && !IsEmpty && !other.IsEmpty
                && MinX <= other.MaxX && other.MinX <= MaxX
                && MinY <= other.MaxY && other.MinY <= MaxY
                && MinZ <= other.MaxZ && other.MinZ <= MaxZ;
        }

        public BoundingBox Transform(ITransform3D transform)
        {
            var result = new BoundingBox();
            Matrix4D matrix = transform.BuildMatrix();
            // Wraps the transformed corners, so a rotated box yields the larger axis-aligned box
            // around it. An empty box gives an empty result.
            foreach (Point3D corner in CornerPoints)
            {
                result.Add(matrix.Transform(corner));
            }
            return result;
        }

        public object Clone()
        {
            // A shallow copy is complete here, because all state is doubles.
            return MemberwiseClone();
        }

        public override string ToString()
        {
            return IsEmpty ? "(empty)" : Min + " - " + Max;
        }
    }
}
