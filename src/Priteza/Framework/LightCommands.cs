/*
 * Queries, switches and selects the document's lights. Each change invalidates the light and runs
 * an update pass at once.
 */
using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework
{
    public static class LightCommands
    {
        public static bool IsActivated(Light light, bool mustBeOn)
        {
            // True only for a non-null light that belongs to the current document; when mustBeOn
            // is set, the light must also be enabled.
            return light != null && Get.Document != null && Get.Document.Lights.Contains(light) && (!mustBeOn || light.IsEnabled);
        }

        public static void SwitchOnOffLight(Light light, bool on)
        {
            // Setting the state the light already has returns early, so no update pass runs.
            if (light == null || light.IsEnabled == on)
            {
                return;
            }
            light.IsEnabled = on;
            ChangeManager.Invalidate(light, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }

        public static void SelectLight(Light light, bool multiselection)
        {
            var lights = Get.Document?.Lights;
            if (light == null || lights == null)
            {
                return;
            }
            if (!multiselection)
            {
                // Single selection replaces the selected set, while multiselection adds to it.
                lights.Selected.Clear();
            }
            if (!lights.Selected.Contains(light))
            {
                lights.Selected.Add(light);
            }
            // The light becomes current even when it was already selected.
            lights.Current = light;
            ChangeManager.Invalidate(light, ChangeAspect.Gui);
            ChangeManager.PerformUpdate();
        }
    }
}
