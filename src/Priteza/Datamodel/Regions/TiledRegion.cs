/*
 * A visible region covered by a grid of tiles from its tiling schema. Changing the schema, the
 * starting point or the area rebuilds TileRegions. Each decoration is then moved onto the new
 * piece under its old piece's centre, or dropped. The material is that of the schema's main tile.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Materials;
using Priteza.Datamodel.Tiles;
using Priteza.Datamodel.Tiling;
using Priteza.Datamodel.Tiling.Decoration;
using Priteza.Geom2D;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class TiledRegion : VisibleRegion
    {
        private TilingSchema tilingSchema;
        private Point2D startingPoint;

        public TiledRegion(TilingSchema tilingSchema)
        {
            TileRegions = new List<TileRegion>();
            DecorationMap = new List<DecorationTile>();
            // The field is set directly, so construction does not build any tiles yet.
            this.tilingSchema = tilingSchema;
        }

        public TilingSchema TilingSchema
        {
            get { return tilingSchema; }
            set
            {
                tilingSchema = value;
                UpdateTiles();
            }
        }

        public Point2D StartingPoint
        {
            get { return startingPoint; }
            set
            {
                startingPoint = value;
                UpdateTiles();
            }
        }

        public List<TileRegion> TileRegions { get; private set; }

        public bool ContinuousImageHorizontally { get; set; }

        public bool ContinuousImageVertically { get; set; }

        public List<DecorationTile> DecorationMap { get; private set; }

        public override Material Material
        {
            get { return TilingSchema?.MainTile?.Material; }
            set
            {
                // With no main tile the assignment is dropped.
                if (TilingSchema?.MainTile != null)
                {
                    TilingSchema.MainTile.Material = value;
                }
            }
        }

        public override void UpdateArea()
        {
            // The base runs first so that the Area is current before tiles are laid out.
            base.UpdateArea();
            UpdateTiles();
        }

        public void UpdateTiles()
        {
            TileRegions.Clear();
            Tile tile = TilingSchema?.MainTile;
            // Without a usable tile, or with an empty area, the list stays cleared.
            if (tile == null || tile.Width <= 0 || tile.Height <= 0 || Area.IsEmpty())
            {
                return;
            }
            double stepX = tile.Width + TilingSchema.JointWidth;
            double stepY = tile.Height + TilingSchema.JointWidth;
            Rectangle2D bounds = Area.GetBounds();
            // Snaps the grid origin to the last step at or before bounds.MinX. Example:
            // StartingPoint.X 0, width 298 and joint 2 give a step of 300; with MinX -450,
            // floor(-1.5) is -2, so x0 is -600.
            double x0 = StartingPoint.X + Math.Floor((bounds.MinX - StartingPoint.X) / stepX) * stepX;
            double y0 = StartingPoint.Y + Math.Floor((bounds.MinY - StartingPoint.Y) / stepY) * stepY;
            for (double y = y0; y < bounds.MaxY; y += stepY)
            {
                for (double x = x0; x < bounds.MaxX; x += stepX)
                {
                    Area tileArea = new Area(x, y, tile.Width, tile.Height);
                    tileArea.Intersect(Area);
                    // Pieces of area 0.01 or less are skipped.
                    if (!tileArea.IsEmpty() && tileArea.CalculateArea() > 0.01)
                    {
                        TileRegions.Add(new TileRegion(this, tile, tileArea));
                    }
                }
            }
            // Iterating over a ToArray copy lets decorations be removed inside the loop.
            foreach (DecorationTile decoration in DecorationMap.ToArray())
            {
                Rectangle2D b = decoration.TileRegion.Area.GetBounds();
                TileRegion target = TileRegions.Find(t => t.Area.Contains(new Point2D(b.CenterX, b.CenterY)));
                if (target == null)
                {
                    DecorationMap.Remove(decoration);
                }
                else
                {
                    decoration.TileRegion = target;
                }
            }
        }
    }
}
