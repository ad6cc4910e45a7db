/*
 * Immutable record of one module resource: the object, whether it is shared, its owning module, a
 * numeric id, a name and a description, all fixed at construction.
 */
namespace Priteza.Framework.Module
{
    public class ModuleResource
    {
        public ModuleResource(object resource, bool shared, AbstractModule module, int id, string name, string description)
        {
            Resource = resource;
            Shared = shared;
            Module = module;
            Id = id;
            Name = name;
            Description = description;
        }

        public object Resource { get; }

        public bool Shared { get; }

        public AbstractModule Module { get; }

        public int Id { get; }

        public string Name { get; }

        public string Description { get; }
    }
}
