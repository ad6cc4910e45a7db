/*
 * Collection of module resources, with helpers that build a resource and add it in one call.
 */
using System.Collections.ObjectModel;

namespace Priteza.Framework.Module
{
    public class ModuleResourceList : Collection<ModuleResource>
    {
        public ModuleResource Add(object resource, AbstractModule module, int id, string name, string description)
        {
            // The short overload registers the resource as not shared.
            return Add(resource, false, module, id, name, description);
        }

        public ModuleResource Add(object resource, bool shared, AbstractModule module, int id, string name, string description)
        {
            var item = new ModuleResource(resource, shared, module, id, name, description);
            // Returns the created item so callers can keep a reference to it.
            Add(item);
            return item;
        }
    }
}
