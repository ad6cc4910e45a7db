using Priteza.Framework.UI;

namespace Priteza.Framework.Settings
{
    /// <summary>Customer-specific defaults that override the user's settings.</summary>
    public static class CustomerDefaultSettingsValue
    {
        /// <summary>True when the customer's edition asks for the advanced engine on strong hardware.</summary>
        public static bool NeedOverrideObiSettings(PritezaSettings settings)
        {
            UserSettings user = settings?.CurrentUserSettings;
            return user != null && (user.CurrentCustomerIdIsBrivalia() || user.CurrentCustomerIdIsPelvabex());
        }
    }
}
