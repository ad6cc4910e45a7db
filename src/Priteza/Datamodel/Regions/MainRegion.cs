/*
 * A top-level Region that keeps a full Area apart from its visible Area, and holds master/slave
 * links and a list of connection regions. SetAreas installs both areas and then pushes the visible
 * one down to children that fill their parent.
 */
using System;
using System.Collections.Generic;
using Priteza.Geom2D.Shapes;

namespace Priteza.Datamodel.Regions
{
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

        public void SetAreas(Area full, Area visible)
        {
            // A null full area becomes an empty Area, and a null visible area becomes a clone of
            // the full one.
            fullArea = full ?? new Area();
            Area = visible ?? fullArea.Clone();
            UpdateArea();
        }

        public List<Region> GetSelectedRegions()
        {
            return RegionsInHiererhy.FindAll(r => r.Selected);
        }
    }
}
