using System;
using System.Collections.Generic;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions
{
    /// <summary>
    /// The root region of a surface. FullArea is the whole face, Area what is left of it after openings.
    /// Surfaces joined to this one are its Slaves; regions of other constructions that touch it are its Connections.
    /// </summary>
    [Serializable]
    public class MainRegion : Region
    {
        private Area fullArea = new Area();

        public MainRegion()
        {
            IsMaster = true;
            Slaves = new List<MainRegion>();
            Connections = new List<Region>();
        }

        public override Area FullArea
        {
            get { return fullArea; }
        }

        public bool IsMaster { get; set; }

        public MainRegion Master { get; set; }

        public List<MainRegion> Slaves { get; private set; }

        public List<Region> Connections { get; private set; }

        /// <summary>Sets the whole face and the visible part of it and updates the sub-regions.</summary>
        public void SetAreas(Area full, Area visible)
        {
            fullArea = full ?? new Area();
            Area = visible ?? fullArea.Clone();
            UpdateArea();
        }

        /// <summary>The selected regions of this surface.</summary>
        public List<Region> GetSelectedRegions()
        {
            return RegionsInHiererhy.FindAll(r => r.Selected);
        }
    }
}
