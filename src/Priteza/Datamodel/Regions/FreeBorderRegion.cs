using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Regions
{
    /// <summary>A border laid freely over a surface; its visible parts are its cosmetic regions.</summary>
    [Serializable]
    public class FreeBorderRegion : Region
    {
        public IEnumerable<Region> CosmeticRegions
        {
            get { return Regions; }
        }
    }
}
