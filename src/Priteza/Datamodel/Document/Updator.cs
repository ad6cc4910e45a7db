/*
 * A static change-notification hub. Each kind of current object has one Selection with a
 * parameterless Change event. Objects passed to Invalidate are collected without duplicates until
 * FireUpdate broadcasts them. FireUpdate first raises Update with every pending object, then
 * VisibilityUpdate with only the AbstractChild instances among them.
 */
using System.Collections;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Document
{
    public delegate void SelChangeHandler();

    public delegate void UpdateHandler(ArrayList objects);

    public static class Updator
    {
        private static readonly ArrayList invalidated = new ArrayList();

        public sealed class Selection
        {
            public event SelChangeHandler Change;

            public void Fire()
            {
                // Does nothing when no handler is attached.
                Change?.Invoke();
            }
        }

        public static readonly Selection CurRegion = new Selection();
        public static readonly Selection CurLight = new Selection();
        public static readonly Selection CurRoom = new Selection();
        public static readonly Selection CurLevel = new Selection();

        public static event UpdateHandler Update;

        public static event UpdateHandler VisibilityUpdate;

        public static bool IsOffscreenDrawing { get; set; }

        public static void Invalidate(object obj)
        {
            if (obj != null && !invalidated.Contains(obj))
            {
                invalidated.Add(obj);
            }
        }

        public static void FireUpdate()
        {
            ArrayList objects = new ArrayList(invalidated);
            // The pending list is copied and cleared before any handler runs, so objects
            // invalidated inside a handler wait for the next FireUpdate.
            invalidated.Clear();
            Update?.Invoke(objects);
            ArrayList elements = new ArrayList();
            foreach (object obj in objects)
            {
                if (obj is AbstractChild)
                {
                    elements.Add(obj);
                }
            }
            // VisibilityUpdate is skipped when no AbstractChild was pending.
            if (elements.Count > 0)
            {
                VisibilityUpdate?.Invoke(elements);
            }
        }
    }
}
