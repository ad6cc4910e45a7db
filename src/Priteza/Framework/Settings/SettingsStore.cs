/*
 * Base for settings classes whose property setters call Set. Set writes the field and raises
 * SettingChanged only when the value really differs, with the property name filled in by the
 * compiler.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Priteza.Framework.Settings
{
    public abstract class SettingsStore
    {
        public event EventHandler<SettingChangedEventArgs> SettingChanged;

        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            T old = field;
            // The field is written before the event, so handlers that read the property see the
            // new value; e.g. ShadowDensity going from 50 to 70 raises ("ShadowDensity", 50, 70).
            field = value;
            OnSettingChanged(new SettingChangedEventArgs(name, old, value));
        }

        protected virtual void OnSettingChanged(SettingChangedEventArgs e)
        {
            SettingChanged?.Invoke(this, e);
        }
    }
}
