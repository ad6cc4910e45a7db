using System;
using Priteza.Geom2D;

namespace Priteza.Framework.TouchInput
{
    /// <summary>A finger held down in one place (the touch equivalent of a right click).</summary>
    public class ManipulationLongTapEventArgs : EventArgs
    {
        public ManipulationLongTapEventArgs(Point2D location)
        {
            Location = location;
        }

        /// <summary>Where the finger is, in the control's pixels.</summary>
        public Point2D Location { get; private set; }
    }
}
