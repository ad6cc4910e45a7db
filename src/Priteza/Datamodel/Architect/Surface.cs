using System;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    /// <summary>
    /// The visible side of a construction face. Points on it have 2D coordinates (x along the face, y up the face,
    /// or the plane's own axes for floors and ceilings); its MainRegion holds the regions laid on it.
    /// </summary>
    [Serializable]
    public abstract class Surface
    {
        protected Surface(SurfaceType type)
        {
            Type = type;
            CanJoin = true;
            MainRegion = new MainRegion();
            MainRegion.Surface = this;
        }

        public ConstructionFace Face { get; set; }

        public Construction Construction
        {
            get { return Face?.Construction; }
        }

        public MainRegion MainRegion { get; private set; }

        public SurfaceType Type { get; set; }

        /// <summary>Whether the surface may be joined with a neighbouring one into one tiling.</summary>
        public bool CanJoin { get; set; }

        /// <summary>The matrix from the construction's coordinates to the level's.</summary>
        public Matrix4D GlobalMatrix
        {
            get { return Construction != null ? Construction.GlobalMatrix : new Matrix4D(); }
        }

        public abstract Point3D TransformTo3D(Point2D point);

        public abstract Vector3D GetNormalAt(Point2D point);

        /// <summary>The tangent plane at the point (the surface's own coordinates are kept on it).</summary>
        public abstract Plane GetPlaneAt(Point2D point);

        public abstract Point2D Project(Point3D point);

        public Segment2D Project(StreightLine3D line)
        {
            return new Segment2D(Project(line.P1), Project(line.P2));
        }

        /// <summary>The thickness of the covering (tiles) at the point; hidden regions count only with <paramref name="includeHidden"/>.</summary>
        public double GetThickness(Point2D point, bool includeHidden)
        {
            double result = 0;
            foreach (Region region in MainRegion.RegionsInHiererhy)
            {
                TiledRegion tiled = region as TiledRegion;
                Tile tile = tiled?.TilingSchema?.MainTile;
                if (tile != null && (includeHidden || tiled.Visible) && tiled.Area.Contains(point))
                {
                    result = Math.Max(result, tile.Thickness);
                }
            }
            return result;
        }
    }
}
