using System.Collections;
using Priteza.Datamodel.Common;

namespace Priteza.Datamodel.Document
{
    /// <summary>Tells that a selection changed.</summary>
    public delegate void SelChangeHandler();

    /// <summary>Hands over the objects whose drawing is out of date.</summary>
    public delegate void UpdateHandler(ArrayList objects);

    /// <summary>
    /// Collects the objects of the data model that changed (Invalidate) and tells the views about them at once
    /// (FireUpdate). Also carries the change events of the current selections.
    /// </summary>
    public static class Updator
    {
        private static readonly ArrayList invalidated = new ArrayList();

        /// <summary>A change event of one current selection (current region, current light ...).</summary>
        public sealed class Selection
        {
            public event SelChangeHandler Change;

            public void Fire()
            {
                Change?.Invoke();
            }
        }

        public static readonly Selection CurRegion = new Selection();
        public static readonly Selection CurLight = new Selection();
        public static readonly Selection CurRoom = new Selection();
        public static readonly Selection CurLevel = new Selection();

        /// <summary>Raised by FireUpdate with every object invalidated since the last update.</summary>
        public static event UpdateHandler Update;

        /// <summary>Raised by FireUpdate with the invalidated elements of the model (their visibility may have changed).</summary>
        public static event UpdateHandler VisibilityUpdate;

        /// <summary>True while a picture is drawn off screen (views then skip their own redraw).</summary>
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
            if (elements.Count > 0)
            {
                VisibilityUpdate?.Invoke(elements);
            }
        }
    }
}
