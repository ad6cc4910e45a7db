/*
 * Holds room objects. Built with an owner, it makes that owner the Parent of each non-null object
 * inserted, before the base insertion runs. Built without one, it leaves parents untouched.
 */
using System;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Architect
{
    [Serializable]
    public class RoomObjectCollection : ElementCollection<RoomObject>
    {
        private readonly AbstractChild owner;

        public RoomObjectCollection()
        {
        }

        public RoomObjectCollection(AbstractChild owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, RoomObject item)
        {
            if (owner != null && item != null)
            {
                item.Parent = owner;
            }
            base.InsertItem(index, item);
        }
    }
}
