using System;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    /// <summary>A shower area with its drain channel; the drain moves with the group.</summary>
    [Serializable]
    public class ShowerDrainGroup : GroupObject
    {
        private readonly ShowerDrainProperties properties;

        /// <param name="buildDrain">Add the drain channel as a room object of the group.</param>
        public ShowerDrainGroup(ShowerDrainProperties properties, bool buildDrain)
        {
            this.properties = (properties ?? new ShowerDrainProperties()).Clone();
            Name = "Shower drain";
            if (buildDrain)
            {
                RoomObject drain = new RoomObject(this.properties.Length, this.properties.Width, this.properties.Height) { Name = "Drain" };
                drain.Connector = new DefaultConnector(new Point3D(this.properties.OffsetX, this.properties.OffsetY, 0)) { Parent = this };
                Add(drain);
            }
        }

        /// <summary>Where the drain lies from the group's origin.</summary>
        public Vector3D Shift
        {
            get { return new Vector3D(properties.OffsetX, properties.OffsetY, 0); }
        }

        /// <summary>A copy of the measures the group was made with.</summary>
        public ShowerDrainProperties GetProperties()
        {
            return properties.Clone();
        }
    }
}
