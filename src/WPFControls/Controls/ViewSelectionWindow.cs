/*
 * A borderless, transparency-enabled, fixed-size topmost window that stays out of the taskbar and
 * does not take focus when shown.
 */
using System.Windows;

namespace WPFControls.Controls
{
    public class ViewSelectionWindow : Window
    {
        public ViewSelectionWindow()
        {
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            ShowActivated = false;
            Topmost = true;
        }
    }
}
