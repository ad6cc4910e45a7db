/*
 * Central change hub: Invalidate marks objects as changed and notifies the registered view
 * updators, the datamodel updator and subscribers. PerformUpdate later runs one refresh pass for
 * everything marked. Callers batch several invalidations and then call PerformUpdate once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Priteza.Framework.ModuleCommunications
{
    public delegate void ModifyingDocumentHandler();

    public static class ChangeManager
    {
        private static readonly List<ViewUpdator> s_updators = new List<ViewUpdator>();
        private static bool s_pending;

        public static event ModifyingDocumentHandler ModifyingDocumentEvent;

        public static event EventHandler<ObjectInvalidatedEventArgs> ObjectInvalidated;

        public static void AddViewUpdator(ViewUpdator updator)
        {
            // Null and duplicate updators are ignored, so each one is invalidated and updated once
            // per call.
            if (updator != null && !s_updators.Contains(updator))
                s_updators.Add(updator);
        }

        public static void RemoveViewUpdator(ViewUpdator updator)
        {
            s_updators.Remove(updator);
        }

        public static void Invalidate(object obj, ChangeAspect aspect)
        {
            Invalidate(null, obj, aspect);
        }

        public static void Invalidate(object sender, object obj, ChangeAspect aspect)
        {
            // Null objects are ignored and do not mark an update as pending.
            if (obj == null)
                return;
            s_pending = true;
            // A copy is iterated, so updators may add or remove updators while being notified.
            foreach (ViewUpdator updator in s_updators.ToArray())
                updator.Invalidate(sender, obj, aspect);
            global::Priteza.Datamodel.Document.Updator.Invalidate(obj);
            ObjectInvalidated?.Invoke(sender, new ObjectInvalidatedEventArgs(sender, obj, aspect));
        }

        public static void Invalidate(object sender, IEnumerable objects, ChangeAspect aspect)
        {
            if (objects == null)
                return;
            foreach (object obj in objects)
                Invalidate(sender, obj, aspect);
        }

        public static void PerformUpdate()
        {
            if (!s_pending)
                return;
            // Cleared before notifying, so invalidations made during the pass set it again and
            // need another PerformUpdate.
            s_pending = false;
            // Order: listeners of document changes first, then each view updator, then the
            // datamodel updator.
            ModifyingDocumentEvent?.Invoke();
            foreach (ViewUpdator updator in s_updators.ToArray())
                updator.PerformUpdate();
            global::Priteza.Datamodel.Document.Updator.FireUpdate();
        }
    }
}
