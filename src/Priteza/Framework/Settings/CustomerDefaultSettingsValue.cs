/*
 * Returns true only when the settings and their current user settings both exist and the customer
 * id matches one of two fixed ids, ignoring case.
 */
using Priteza.Framework.UI;

namespace Priteza.Framework.Settings
{
    public static class CustomerDefaultSettingsValue
    {
        public static bool NeedOverrideObiSettings(PritezaSettings settings)
        {
            UserSettings user = settings?.CurrentUserSettings;
            return user != null && (user.CurrentCustomerIdIsBrivalia() || user.CurrentCustomerIdIsPelvabex());
        }
    }
}
