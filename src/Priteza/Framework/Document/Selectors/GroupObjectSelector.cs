/*
 * Holds the currently chosen group object and raises CurrentChanged only when a different
 * instance, including null, is assigned. ShowerGroup is a separate plain slot that raises no
 * event.
 */
using System;
using Priteza.Datamodel.Architect.GroupObjects;

namespace Priteza.Framework.Document.Selectors
{
    public class GroupObjectSelector
    {
        private GroupObject m_current;

        public event EventHandler CurrentChanged;

        public GroupObject Current
        {
            get { return m_current; }
            set
            {
                if (ReferenceEquals(m_current, value))
                    return;
                m_current = value;
                CurrentChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public GroupObject ShowerGroup { get; set; }
    }
}
