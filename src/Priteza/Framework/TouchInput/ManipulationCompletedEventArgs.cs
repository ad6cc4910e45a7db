/*
 * Event data for a finished manipulation, with no members of its own.
 */
using System;

namespace Priteza.Framework.TouchInput
{
    public class ManipulationCompletedEventArgs : EventArgs
    {
    }
}
