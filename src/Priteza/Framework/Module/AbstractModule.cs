namespace Priteza.Framework.Module
{
    /// <summary>
    /// Base of a program module: the forms, controls, string tables and property holders it offers, listed
    /// by id, and the call that tells it that the resources are ready.
    /// </summary>
    public abstract class AbstractModule
    {
        public ModuleResourceList FormResources { get; } = new ModuleResourceList();

        public ModuleResourceList ControlResources { get; } = new ModuleResourceList();

        public ModuleResourceList StringResources { get; } = new ModuleResourceList();

        public ModuleResourceList PropertiesResources { get; } = new ModuleResourceList();

        public virtual string Name
        {
            get { return GetType().Name; }
        }

        /// <summary>Called once the framework's resources are set up; modules register their operations and panels here.</summary>
        public virtual void ResourceInitCompleted()
        {
        }
    }
}
