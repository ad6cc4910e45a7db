/*
 * Shares one application-wide current accessory set through the static Instance, and notifies
 * listeners when that set changes.
 */
using System;
using Priteza.Datamodel.Sanitary.Sets;

namespace Priteza.Framework.Document.Selectors
{
    public class ObjectSetSelector
    {
        private AccessorySet m_currentAccessorySet;

        public static ObjectSetSelector Instance { get; } = new ObjectSetSelector();

        public event EventHandler CurrentAccessorySetChanged;

        public AccessorySet CurrentAccessorySet
        {
            get { return m_currentAccessorySet; }
            set
            {
                // The check compares references, so assigning the same set again, or null over
                // null, raises no event; a different instance always raises it, even when it is
                // equal by value.
                if (ReferenceEquals(m_currentAccessorySet, value))
                    return;
                m_currentAccessorySet = value;
                CurrentAccessorySetChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
