/*
 * Immutable event data naming the changed setting with its previous and new values. The values are
 * boxed as object, so handlers must cast them to the setting's type.
 */
using System;

namespace Priteza.Framework.Settings
{
    public class SettingChangedEventArgs : EventArgs
    {
        public SettingChangedEventArgs(string settingName, object oldValue, object newValue)
        {
            SettingName = settingName;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string SettingName { get; }

        public object OldValue { get; }

        public object NewValue { get; }
    }
}
