using System.Collections.Generic;
using System.Linq;
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework.HiddenElements
{
    /// <summary>
    /// The room objects, murals and groups the user hid in the 3D view ("hide object"), in the order they were
    /// hidden, so that the last one can be shown again.
    /// </summary>
    public class HiddenElementsManager
    {
        private readonly List<RoomElement> m_hidden = new List<RoomElement>();

        public static HiddenElementsManager Instance { get; } = new HiddenElementsManager();

        /// <summary>Hides or shows the element (a group with all its members) and redraws the views.</summary>
        public void SetHidden(RoomElement element, bool hidden)
        {
            if (element == null)
                return;
            m_hidden.Remove(element);
            if (hidden)
                m_hidden.Add(element);
            IEnumerable<RoomElement> members = element is GroupObject group ? group.GetAllSubgroupsChildren().Prepend(group) : new[] { element };
            foreach (RoomElement member in members)
            {
                member.Hidden = hidden;
                member.Visible = !hidden;
                ChangeManager.Invalidate(this, member, ChangeAspect.VisibilityOfObject);
            }
            ChangeManager.PerformUpdate();
        }

        /// <summary>Shows again the element hidden last that is still hidden; returns it, or null.</summary>
        public RoomElement UnhideLast()
        {
            m_hidden.RemoveAll(e => !e.Hidden);
            RoomElement last = m_hidden.LastOrDefault();
            SetHidden(last, false);
            return last;
        }

        /// <summary>
        /// The hidden room objects and murals of the building; without <paramref name="includeSkipped"/> those a plan
        /// page hides (see <see cref="IsSkipedHiddenObject"/>) are left out.
        /// </summary>
        public int HiddenObjectsCount(bool includeSkipped)
        {
            int count = 0;
            foreach (Room room in Get.CurBuilding?.Levels.SelectMany(l => l.Rooms) ?? Enumerable.Empty<Room>())
            {
                count += room.RoomObjects.Count(o => o.Hidden && (includeSkipped || !IsSkipedHiddenObject(o)));
                count += room.Murals.Count(m => m.Hidden);
            }
            return count;
        }

        /// <summary>True when the object is hidden by a plan page of the document rather than by the user.</summary>
        public static bool IsSkipedHiddenObject(RoomObject roomObject)
        {
            var document = Get.Document;
            return document != null && document.PlanPageNodeSettings.Values.Any(s => s.HiddenRoomElements != null && s.HiddenRoomElements.Contains(roomObject));
        }
    }
}
