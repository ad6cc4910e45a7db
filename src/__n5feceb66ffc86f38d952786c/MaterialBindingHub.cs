using Priteza.Datamodel.Materials;
using Priteza.Framework.ModuleCommunications;

namespace __n5feceb66ffc86f38d952786c
{
    /// <summary>Binds materials to the templates they are made from.</summary>
    internal static class MaterialBindingHub
    {
        /// <summary>Gives <paramref name="material"/> the settings of <paramref name="template"/> and brings the views up to date.</summary>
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
