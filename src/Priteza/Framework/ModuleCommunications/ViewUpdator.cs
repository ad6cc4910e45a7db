/*
 * Collects changes for one view. Invalidate records that a refresh is due and whether any change
 * was significant; PerformUpdate then runs one refresh inside a begin, update and end batch.
 * Subclasses can filter objects, react to the start and end of a batch, or redraw their own
 * subject.
 */
using System.Windows.Forms;

namespace Priteza.Framework.ModuleCommunications
{
    public class ViewUpdator
    {
        /// <summary>
        /// Geometry, structure, construction and ownership changes count as significant; Location,
        /// Gui or visibility changes alone do not.
        /// </summary>
        private const ChangeAspect SignificantAspects = ChangeAspect.Geometry | ChangeAspect.Structure | ChangeAspect.StructureEx | ChangeAspect.StructureOut | ChangeAspect.Construction | ChangeAspect.Ownership;

        private bool m_pending;
        private bool m_significant;

        public ViewUpdator(object subject)
        {
            Subject = subject;
        }

        public object Subject { get; }

        public void Invalidate(object sender, object obj, ChangeAspect aspect)
        {
            if (!InternalInvalidate(sender, obj, aspect))
                return;
            m_pending = true;
            // Accumulates across calls: Location followed by Geometry leaves the flag set until
            // the next PerformUpdate.
            m_significant |= (aspect & SignificantAspects) != 0;
        }

        public void PerformUpdate()
        {
            if (!m_pending)
                return;
            // The flags are copied and cleared before updating, so changes raised during the
            // update schedule a later pass.
            bool significant = m_significant;
            m_pending = false;
            m_significant = false;
            BeginUpdateBatch(significant);
            try
            {
                UpdateSubject();
            }
            finally
            {
                // Runs even when UpdateSubject throws, so every begin call is paired with an end
                // call.
                EndUpdateBatch();
            }
        }

        protected virtual bool InternalInvalidate(object sender, object obj, ChangeAspect aspect)
        {
            return obj != null;
        }

        protected virtual void BeginUpdateBatch(bool significantChange)
        {
        }

        protected virtual void EndUpdateBatch()
        {
        }

        protected virtual void UpdateSubject()
        {
            // The default redraw applies only to a WinForms control that is not disposed; other
            // subjects are left alone.
            Control control = Subject as Control;
            if (control != null && !control.IsDisposed)
                control.Invalidate();
        }
    }
}
