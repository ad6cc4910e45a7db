using System;
using Priteza.Geom2D;

namespace Priteza.Framework.TouchInput
{
    // A touch manipulation (one or more fingers) began at Origin (view pixels).
    public class ManipulationStartedEventArgs : EventArgs
    {
    }
}
