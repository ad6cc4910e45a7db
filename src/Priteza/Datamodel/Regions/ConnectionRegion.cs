using System;

namespace Priteza.Datamodel.Regions
{
    /// <summary>The part of a surface where another construction touches it.</summary>
    [Serializable]
    public class ConnectionRegion : Region
    {
    }
}
