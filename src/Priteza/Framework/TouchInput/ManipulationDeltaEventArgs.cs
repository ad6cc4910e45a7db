/*
 * Event data for a manipulation step, with no members of its own.
 */
using System;
using Priteza.Geom2D;

namespace Priteza.Framework.TouchInput
{
    public class ManipulationDeltaEventArgs : EventArgs
    {
    }
}
