/*
 * Static list of views in registration order. Add ignores duplicates, Main is the first one (null
 * if empty), and Views returns a snapshot.
 */
using System.Collections.Generic;
using System.Linq;

namespace App.RoomEditor
{
    public static class PickableViewRegistry
    {
        private static readonly List<PickableView> s_views = new List<PickableView>();

        public static IEnumerable<PickableView> Views
        {
            // The copy lets callers Add or Remove while enumerating.
            get { return s_views.ToArray(); }
        }

        public static PickableView Main
        {
            get { return s_views.FirstOrDefault(); }
        }

        public static void Add(PickableView view)
        {
            if (!s_views.Contains(view))
                s_views.Add(view);
        }

        public static void Remove(PickableView view)
        {
            s_views.Remove(view);
        }
    }
}
