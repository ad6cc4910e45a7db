/*
 * Toggles whether the current light casts shadows, shows that flag as the checked state, and
 * invalidates the light's graphics. It is available only when LightCommands.IsActivated accepts
 * the light and editing is allowed.
 */
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public class LightCheckRule : ClickCommand
    {
        public override bool CheckWorkMode()
        {
            return LightCommands.IsActivated(Get.CurLight, false) && IsEditingAllowed();
        }

        public override bool Checked()
        {
            return Get.CurLight != null && Get.CurLight.CastShadows;
        }

        protected override void Run()
        {
            Get.CurLight.CastShadows = !Get.CurLight.CastShadows;
            ChangeManager.Invalidate(this, Get.CurLight, ChangeAspect.Graphical);
        }
    }
}
