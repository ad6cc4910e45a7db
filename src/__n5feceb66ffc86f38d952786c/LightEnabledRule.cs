using Priteza.Framework;

namespace __n5feceb66ffc86f38d952786c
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
