/*
 * Owns a ViewpointActivator instance separate from the one ViewpointManager creates.
 */
using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework
{
    public class Management
    {
        public ViewpointActivator ViewpointActivator { get; } = new ViewpointActivator();
    }
}
