using System;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Priteza.Datamodel.Database
{
    /// <summary>A search of the tile catalogue: by brand and series, or the given tiles.</summary>
    [Serializable]
    public class TileDatabaseFilters
    {
        public string Name { get; set; }

        public string Brand { get; set; }

        public string Series { get; set; }

        public TileCollection SelectedTiles { get; set; }
    }
}
