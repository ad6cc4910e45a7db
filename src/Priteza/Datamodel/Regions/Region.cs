using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions
{
    /// <summary>
    /// A part of a surface, in the surface's 2D coordinates. Regions form a tree under the surface's MainRegion;
    /// a region that fills its parent follows the parent's area.
    /// </summary>
    [Serializable]
    public abstract class Region : AbstractChild
    {
        private readonly List<Region> children = new List<Region>();
        private Surface surface;
        private Area area = new Area();

        /// <summary>The surface the region lies on (the parent's surface unless set).</summary>
        public virtual Surface Surface
        {
            get { return surface ?? ParentRegion?.Surface; }
            set { surface = value; }
        }

        public Region ParentRegion
        {
            get { return Parent as Region; }
        }

        /// <summary>The region's outline in the surface's coordinates.</summary>
        public virtual Area Area
        {
            get { return area; }
            set { area = value ?? new Area(); }
        }

        /// <summary>The whole outline the region may cover (for a plain region its area).</summary>
        public virtual Area FullArea
        {
            get { return Area; }
        }

        /// <summary>True when the region always covers its parent's area.</summary>
        public bool FillsParent { get; set; }

        public bool Selected { get; set; }

        public IList<Region> Regions
        {
            get { return children; }
        }

        /// <summary>This region and all regions below it, parents first.</summary>
        public List<Region> RegionsInHiererhy
        {
            get
            {
                List<Region> result = new List<Region> { this };
                for (int i = 0; i < result.Count; i++)
                {
                    result.AddRange(result[i].children);
                }
                return result;
            }
        }

        public void AddRegion(Region region)
        {
            region.Parent = this;
            children.Add(region);
            region.UpdateArea();
        }

        public bool RemoveRegion(Region region)
        {
            if (!children.Remove(region))
            {
                return false;
            }
            region.Parent = null;
            return true;
        }

        public override IEnumerable<AbstractChild> GetChildren()
        {
            return children;
        }

        /// <summary>Takes over the parent's area where the region fills it, then updates the sub-regions.</summary>
        public virtual void UpdateArea()
        {
            if (FillsParent && ParentRegion != null)
            {
                Area = ParentRegion.Area.Clone();
            }
            foreach (Region child in children)
            {
                child.UpdateArea();
            }
        }
    }
}
