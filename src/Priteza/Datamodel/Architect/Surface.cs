/*
 * Abstract base for a 2D parameterised surface of a construction face. Subclasses map surface
 * points to 3D, give normals and planes, and project 3D points back. The base owns the MainRegion
 * tree, whose tiled regions decide the finish thickness at a point.
 */
using System;
using Priteza.Datamodel.Regions;
using Priteza.Datamodel.Tiles;
using Priteza.Geom2D;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public abstract class Surface
    {
        protected Surface(SurfaceType type)
        {
            Type = type;
            CanJoin = true;
            MainRegion = new MainRegion();
            // Gives the new region a back-reference to this surface.
            MainRegion.Surface = this;
        }

        public ConstructionFace Face { get; set; }

        public Construction Construction
        {
            // Null while Face is unset.
            get { return Face?.Construction; }
        }

        public MainRegion MainRegion { get; private set; }

        public SurfaceType Type { get; set; }

        public bool CanJoin { get; set; }

        public abstract Point3D TransformTo3D(Point2D point);

        public abstract Vector3D GetNormalAt(Point2D point);

        public abstract Plane GetPlaneAt(Point2D point);

        public abstract Point2D Project(Point3D point);

        public Segment2D Project(StreightLine3D line)
        {
            // Projects each endpoint on its own, so the result is the segment between the two
            // projections.
            return new Segment2D(Project(line.P1), Project(line.P2));
        }

        /// <summary>
        /// Returns the largest main-tile thickness among tiled regions in the hierarchy whose area
        /// contains the point, skipping invisible ones unless includeHidden is set; with no match
        /// the result is 0, and overlapping tiles of 8 and 12 give 12.
        /// </summary>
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
