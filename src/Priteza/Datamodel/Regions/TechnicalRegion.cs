using System;

namespace Priteza.Datamodel.Regions
{
    public enum TechnicalRegionTypes
    {
        Plumbing,
        Electrical
    }

    /// <summary>A region kept free for installations (pipes, cables).</summary>
    [Serializable]
    public class TechnicalRegion : VisibleRegion
    {
        public TechnicalRegion(TechnicalRegionTypes technicalType)
        {
            TechnicalType = technicalType;
        }

        public TechnicalRegionTypes TechnicalType { get; set; }
    }
}
