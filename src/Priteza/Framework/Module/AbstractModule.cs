/*
 * Base for modules, giving each module its own four resource lists for forms, controls, strings
 * and properties. ResourceInitCompleted is an empty hook that derived modules may override.
 */
namespace Priteza.Framework.Module
{
    public abstract class AbstractModule
    {
        public ModuleResourceList FormResources { get; } = new ModuleResourceList();

        public ModuleResourceList ControlResources { get; } = new ModuleResourceList();

        public ModuleResourceList StringResources { get; } = new ModuleResourceList();

        public ModuleResourceList PropertiesResources { get; } = new ModuleResourceList();

        public virtual void ResourceInitCompleted()
        {
        }
    }
}
