/*
 * Keeps at most one selected room object for each sanitary database type, keyed by that type, and
 * signals listeners after every set call.
 */
using System;
using System.Collections.Generic;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.SanitaryObjects;

namespace Priteza.Framework.Document.Selectors
{
    public class SaniSelector
    {
        private readonly Dictionary<SanitaryDatabaseTypes, RoomObject> m_selected = new Dictionary<SanitaryDatabaseTypes, RoomObject>();

        public event EventHandler SelectionChanged;

        public RoomObject GetRoomObject(SanitaryDatabaseTypes databaseType)
        {
            RoomObject roomObject;
            // A type that was never set returns null rather than throwing.
            return m_selected.TryGetValue(databaseType, out roomObject) ? roomObject : null;
        }

        public void SetRoomObject(SanitaryDatabaseTypes databaseType, RoomObject roomObject)
        {
            // Passing null clears the entry for the type, so GetRoomObject then returns null for
            // it.
            if (roomObject == null)
                m_selected.Remove(databaseType);
            else
                m_selected[databaseType] = roomObject;
            // Raised on every call, even when the stored value did not change.
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
