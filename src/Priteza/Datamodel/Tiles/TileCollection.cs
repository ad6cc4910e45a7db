/*
 * A serializable Collection of Tile with no added behaviour.
 */
using System;
using System.Collections.ObjectModel;

namespace Priteza.Datamodel.Tiles
{
    [Serializable]
    public class TileCollection : Collection<Tile>
    {
    }
}
