/*
 * Read-only text panel that lists the graphics adapter, engine, DirectX 11 availability, rendering
 * mode and view projection info. It also gives wall, room and opening counts for the current level
 * and per-room contents. UpdatePage rebuilds the whole text and runs on the Refresh button and on
 * every visibility change.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza3D.Exporter;
using Priteza.Framework.Util;

namespace App.RoomEditor
{
    public class DiagnosticsPanel : UserControl
    {
        private readonly TextBox m_textBox = new TextBox { Name = "m_textBox", Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

        public DiagnosticsPanel()
        {
            Name = "DiagnosticsPanel";
            var button = new Button { Text = "Refresh", Dock = DockStyle.Top };
            button.Click += (sender, e) => UpdatePage();
            Controls.Add(m_textBox);
            // The button is added after the Fill text box, so it claims the top edge first.
            Controls.Add(button);
            VisibleChanged += (sender, e) => UpdatePage();
        }

        public void UpdatePage()
        {
            var text = new StringBuilder();
            text.AppendLine("Graphics adapter: " + HardwareInfo.GetBestVideoController());
            // A null Capabilities makes the DirectX value print as empty text.
            text.AppendLine("Engine: " + RealTime3DExportersFactory.Instance.EngineType + ", DirectX 11: " + RealTime3DExportersFactory.Instance.Capabilities?.IsDirectX11Available);
            text.AppendLine("Rendering mode: " + Get.PritezaSettings.CurrentUserSettings.RenderingMode);
            // A non-string or null result still appends an empty line.
            text.AppendLine(Get.OperationManager.Execute("View3D::string GetViewProjectionInfoString()") as string);
            var level = Get.CurLevel;
            // Without a current level, only the first four lines appear.
            if (level != null)
            {
                text.AppendLine(string.Format("Level: {0} walls ({1} hidden), {2} rooms, {3} openings", level.Walls.Count, level.Walls.Count(w => !w.Visible),
                    level.Rooms.Count, level.Apertures.Count));
                foreach (var room in level.Rooms)
                    text.AppendLine(string.Format("Room {0}: {1} objects, {2} murals, {3} groups", room.Name, room.RoomObjects.Count, room.Murals.Count, room.GroupObjects.Count));
            }
            // On Windows, each bare \n becomes \r\n, and an existing \r\n that turned into \r\r\n
            // is collapsed back to \r\n.
            m_textBox.Text = text.ToString().Replace("\n", Environment.NewLine).Replace("\r\r", "\r");
        }
    }
}
