using System;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Architect
{
    /// <summary>The room objects of a room; with an owner, the objects added get it as their Parent.</summary>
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
