/*
 * Toggles the current light on or off through LightCommands.SwitchOnOffLight, shows IsEnabled as
 * the checked state, and uses the same gate as the shadow toggle.
 */
using Priteza.Framework;

namespace EditCommands
{
    public class LightEnabledRule : ClickCommand
    {
        public override bool CheckWorkMode()
        {
            return LightCommands.IsActivated(Get.CurLight, false) && IsEditingAllowed();
        }

        public override bool Checked()
        {
            return Get.CurLight != null && Get.CurLight.IsEnabled;
        }

        protected override void Run()
        {
            LightCommands.SwitchOnOffLight(Get.CurLight, !Get.CurLight.IsEnabled);
        }
    }
}
