/*
 * Copies a template into a material with Assign, then invalidates the material's graphics and runs
 * the pending update at once. A null material or template does nothing.
 */
using Priteza.Datamodel.Materials;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    internal static class MaterialBindingHub
    {
        public static void ApplyTemplate(Material material, Material template)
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
