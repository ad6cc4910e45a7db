/*
 * Holds a tile catalogue filter: name, brand and series strings plus the selected tiles.
 */
using System;
using Priteza.Datamodel.Tiles;

namespace Priteza.Datamodel.Database
{
    [Serializable]
    public class TileDatabaseFilters
    {
        public string Name { get; set; }

        public string Brand { get; set; }

        public string Series { get; set; }

        public TileCollection SelectedTiles { get; set; }
    }
}
