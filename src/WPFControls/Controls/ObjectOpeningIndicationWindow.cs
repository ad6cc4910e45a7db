/*
 * A borderless, fixed-size, topmost window that sizes itself to a padded text block showing Value
 * and stays out of the taskbar.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFControls.Controls
{
    public class ObjectOpeningIndicationWindow : Window
    {
        private readonly TextBlock text = new TextBlock { Margin = new Thickness(4, 2, 4, 2) };

        public ObjectOpeningIndicationWindow()
        {
            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            SizeToContent = SizeToContent.WidthAndHeight;
            ShowInTaskbar = false;
            // Showing the window does not take focus from the window that is currently active.
            ShowActivated = false;
            Topmost = true;
            Content = text;
        }

        public string Value
        {
            get { return text.Text; }
            set { text.Text = value; }
        }
    }
}
