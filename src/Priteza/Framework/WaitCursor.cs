/*
 * Shows the wait cursor while the object lives and restores the previous cursor when it is
 * disposed.
 */
using System;
using System.Windows.Forms;

namespace Priteza.Framework
{
    public class WaitCursor : IDisposable
    {
        private readonly Cursor m_previous;
        private bool m_disposed;

        public WaitCursor()
        {
            try
            {
                m_previous = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
            }
            catch (Exception)
            {
                // No display (batch run): there is no cursor to change.
                m_disposed = true;
            }
        }

        public void Dispose()
        {
            if (m_disposed)
                return;
            // Set before restoring, so repeated Dispose calls restore the cursor only once.
            m_disposed = true;
            Cursor.Current = m_previous;
        }
    }
}
