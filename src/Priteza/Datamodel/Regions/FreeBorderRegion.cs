/*
 * A Region that also exposes its own child list as the enumerable CosmeticRegions.
 */
using System;
using System.Collections.Generic;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public class FreeBorderRegion : Region
    {
        public IEnumerable<Region> CosmeticRegions
        {
            get { return Regions; }
        }
    }
}
