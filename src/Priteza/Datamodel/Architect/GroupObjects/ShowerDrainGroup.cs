/*
 * A group built from drain properties. It keeps its own clone of them, using defaults when null is
 * passed, and can add one drain object with the given sizes at the offset, connected to the group.
 */
using System;
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Geom3D;

namespace Priteza.Datamodel.Architect.GroupObjects
{
    [Serializable]
    public class ShowerDrainGroup : GroupObject
    {
        private readonly ShowerDrainProperties properties;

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

        public Vector3D Shift
        {
            get { return new Vector3D(properties.OffsetX, properties.OffsetY, 0); }
        }

        public ShowerDrainProperties GetProperties()
        {
            // A fresh clone each time, so callers cannot change the stored values.
            return properties.Clone();
        }
    }
}
