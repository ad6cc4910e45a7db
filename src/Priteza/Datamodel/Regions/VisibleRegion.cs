/*
 * Abstract region that carries a material, overridable by subclasses.
 */
using System;
using Priteza.Datamodel.Materials;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public abstract class VisibleRegion : Region
    {
        public virtual Material Material { get; set; }
    }
}
