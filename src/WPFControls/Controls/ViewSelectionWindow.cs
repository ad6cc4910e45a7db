using System.Windows;

namespace WPFControls.Controls
{
    /// <summary>The see-through rectangle drawn over the 3D view while a zoom window is dragged open.</summary>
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
