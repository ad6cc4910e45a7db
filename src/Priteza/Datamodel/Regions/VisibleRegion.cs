using System;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Regions
{
    /// <summary>A region that is drawn with a material.</summary>
    [Serializable]
    public abstract class VisibleRegion : Region
    {
        public virtual Material Material { get; set; }
    }
}
