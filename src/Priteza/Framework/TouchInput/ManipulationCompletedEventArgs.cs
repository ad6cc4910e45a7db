using System;

namespace Priteza.Framework.TouchInput
{
    /// <summary>A touch manipulation ended.</summary>
    public class ManipulationCompletedEventArgs : EventArgs
    {
    }
}
