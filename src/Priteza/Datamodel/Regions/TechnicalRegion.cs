/*
 * A visible region tagged with a technical kind, plumbing or electrical, given at construction and
 * changeable later.
 */
using System;

namespace Priteza.Datamodel.Regions
{
    public enum TechnicalRegionTypes
    {
        Plumbing,
        Electrical
    }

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
