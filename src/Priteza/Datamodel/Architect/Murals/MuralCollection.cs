/*
 * Holds murals. Built with an owner, it makes that owner the Parent of each non-null mural
 * inserted, before the base insertion runs. Built without one, it leaves parents untouched.
 */
using System;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Architect.Murals
{
    [Serializable]
    public class MuralCollection : ElementCollection<Mural>
    {
        private readonly AbstractChild owner;

        public MuralCollection()
        {
        }

        public MuralCollection(AbstractChild owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, Mural item)
        {
            if (owner != null && item != null)
            {
                item.Parent = owner;
            }
            base.InsertItem(index, item);
        }
    }
}
