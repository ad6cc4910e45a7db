/*
 * A scrollable ViewPanel wrapping one page control; its Name is "FunctionPanel" plus the text with
 * spaces removed.
 */
using System.Windows.Forms;
using Priteza.Framework.UI;

namespace App.RoomEditor
{
    public class FunctionPanel : ViewPanel
    {
        public FunctionPanel(string text, Control page)
        {
            Name = "FunctionPanel" + text.Replace(" ", "");
            Text = text;
            AutoScroll = true;
            page.Dock = DockStyle.Fill;
            Controls.Add(page);
        }
    }
}
