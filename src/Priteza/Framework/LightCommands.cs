using Priteza.Datamodel.Architect.Lights;
using Priteza.Framework.ModuleCommunications;

namespace Priteza.Framework
{
    /// <summary>The lights' editing operations the 3D view offers: select, switch on or off.</summary>
    public static class LightCommands
    {
        /// <summary>True for a light of the document (and, with <paramref name="mustBeOn"/>, one that is on).</summary>
        public static bool IsActivated(Light light, bool mustBeOn)
        {
            return light != null && Get.Document != null && Get.Document.Lights.Contains(light) && (!mustBeOn || light.IsEnabled);
        }

        public static void SwitchOnOffLight(Light light, bool on)
        {
            if (light == null || light.IsEnabled == on)
            {
                return;
            }
            light.IsEnabled = on;
            ChangeManager.Invalidate(light, ChangeAspect.Graphical);
            ChangeManager.PerformUpdate();
        }

        /// <summary>Makes <paramref name="light"/> the document's current light (adding it to the selection when multi-selecting).</summary>
        public static void SelectLight(Light light, bool multiselection)
        {
            var lights = Get.Document?.Lights;
            if (light == null || lights == null)
            {
                return;
            }
            if (!multiselection)
            {
                lights.Selected.Clear();
            }
            if (!lights.Selected.Contains(light))
            {
                lights.Selected.Add(light);
            }
            lights.Current = light;
            ChangeManager.Invalidate(light, ChangeAspect.Gui);
            ChangeManager.PerformUpdate();
        }
    }
}
