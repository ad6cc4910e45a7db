/*
 * Answers the animator's Draw calls by raising OnDrawing, which does nothing without subscribers.
 * It also keeps the control and LevelViewAdapter given at construction, fixed there by private
 * setters.
 */
using System;
using System.Windows.Forms;
using Priteza3D.Exporter;

namespace Priteza.Wrapper3D.ViewpointsAnimation
{
    public class DrawingHost : IViewpointsAnimatorDrawController
    {
        public DrawingHost(Control control, LevelViewAdapter adapter)
        {
            Control = control;
            Adapter = adapter;
        }

        public event EventHandler OnDrawing;

        public Control Control { get; private set; }

        public LevelViewAdapter Adapter { get; private set; }

        public void Draw()
        {
            OnDrawing?.Invoke(this, EventArgs.Empty);
        }
    }
}
