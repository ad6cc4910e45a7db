using Priteza.Datamodel.Materials;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    internal static class MaterialBindingHub
    {
        public static void __n5feceb66ffc86f38d952786c(Material material, Material template)
        {
            if (material == null || template == null)
            {
                return;
            }
            material.Assign(template);
            ChangeManager.Invalidate(material, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }
    }
}
