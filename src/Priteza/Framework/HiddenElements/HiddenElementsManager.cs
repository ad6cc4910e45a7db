/*
 * Hides and unhides room elements and keeps a history list, so the most recently hidden element is
 * restored first. Hiding a group applies to the group and to all its subgroup children; each
 * member is invalidated for visibility, then one update pass runs. The count method scans the
 * building rather than the history.
 */
using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.HiddenElements
{
    public class HiddenElementsManager
    {
        private readonly List<RoomElement> m_hidden = new List<RoomElement>();

        public static HiddenElementsManager Instance { get; } = new HiddenElementsManager();

        public void SetHidden(RoomElement element, bool hidden)
        {
            if (element == null)
                return;
            // Removing first keeps each element in the list only once and moves a re-hidden
            // element to the end of the history.
            m_hidden.Remove(element);
            if (hidden)
                m_hidden.Add(element);
            IEnumerable<RoomElement> members = element is GroupObject group ? group.GetAllSubgroupsChildren().Prepend(group) : new[] { element };
            foreach (RoomElement member in members)
            {
                member.Hidden = hidden;
                // Hidden and Visible are set as opposites on every member.
                member.Visible = !hidden;
                ChangeManager.Invalidate(this, member, ChangeAspect.VisibilityOfObject);
            }
            ChangeManager.PerformUpdate();
        }

        public RoomElement UnhideLast()
        {
            // Entries that were unhidden elsewhere are dropped first, so the last entry still
            // hidden is restored. When none are left, null goes through SetHidden as a no-op and
            // null is returned.
            m_hidden.RemoveAll(e => !e.Hidden);
            RoomElement last = m_hidden.LastOrDefault();
            SetHidden(last, false);
            return last;
        }

        public int HiddenObjectsCount(bool includeSkipped)
        {
            int count = 0;
            foreach (Room room in Get.CurBuilding?.Levels.SelectMany(l => l.Rooms) ?? Enumerable.Empty<Room>())
            {
                // Counts hidden room objects and hidden murals in every room of every level. When
                // includeSkipped is false, objects listed in any plan page's hidden elements are
                // left out. With no building the count is 0.
                count += room.RoomObjects.Count(o => o.Hidden && (includeSkipped || !IsSkipedHiddenObject(o)));
                count += room.Murals.Count(m => m.Hidden);
            }
            return count;
        }

        public static bool IsSkipedHiddenObject(RoomObject roomObject)
        {
            var document = Get.Document;
            return document != null && document.PlanPageNodeSettings.Values.Any(s => s.HiddenRoomElements != null && s.HiddenRoomElements.Contains(roomObject));
        }
    }
}
