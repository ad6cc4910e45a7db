using Priteza.Datamodel.Viewpoints;

namespace Priteza.Framework
{
    /// <summary>Shared helpers of the data model's management.</summary>
    public class Management
    {
        public ViewpointActivator ViewpointActivator { get; } = new ViewpointActivator();
    }
}
