/*
 * Base of the region tree: each region keeps its own child list, links up through the inherited
 * Parent, and takes its Surface from the nearest ancestor that has one. AddRegion and RemoveRegion
 * keep Parent and the child list in step, and UpdateArea walks the tree top-down so that regions
 * marked FillsParent copy their parent's Area.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Common;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions
{
    [Serializable]
    public abstract class Region : AbstractChild
    {
        private readonly List<Region> children = new List<Region>();
        private Surface surface;
        private Area area = new Area();

        public virtual Surface Surface
        {
            // Falls back to the parent's Surface, recursively, so only the region where it was set
            // needs one.
            get { return surface ?? ParentRegion?.Surface; }
            set { surface = value; }
        }

        public Region ParentRegion
        {
            get { return Parent as Region; }
        }

        public virtual Area Area
        {
            get { return area; }
            set { area = value ?? new Area(); }
        }

        public virtual Area FullArea
        {
            get { return Area; }
        }

        public bool FillsParent { get; set; }

        public bool Selected { get; set; }

        public IList<Region> Regions
        {
            get { return children; }
        }

        public List<Region> RegionsInHiererhy
        {
            get
            {
                // Breadth-first: the loop reads result.Count on every pass, so children appended
                // here are expanded in turn; the tree must be acyclic for the loop to end.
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
            // Parent is set before UpdateArea so that a FillsParent child can already read
            // ParentRegion.Area.
            region.Parent = this;
            children.Add(region);
            region.UpdateArea();
        }

        public bool RemoveRegion(Region region)
        {
            // A region that is not a direct child leaves everything unchanged and returns false.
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

        public virtual void UpdateArea()
        {
            // The region's own Area is refreshed before recursing, so each child copies an already
            // updated parent; a root region never copies.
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
