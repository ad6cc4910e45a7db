using System.Windows.Forms;
using Priteza.Framework.UI;

namespace App.RoomEditor
{
    /// <summary>A view panel the main window shows beside the 3D view ("FUNCPANEL/VIEW/..."): it holds one page.</summary>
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
