using System;
using Priteza.Geom2D;

namespace Priteza.Framework.TouchInput
{
    /// <summary>A touch manipulation (one or more fingers) began at <see cref="Origin"/> (view pixels).</summary>
    public class ManipulationStartedEventArgs : EventArgs
    {
        public ManipulationStartedEventArgs(Point2D origin)
        {
            Origin = origin;
        }

        public Point2D Origin { get; private set; }
    }
}
