using System;

namespace Priteza.Framework.Settings
{
    /// <summary>Names the setting that changed, with its old and new value.</summary>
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
