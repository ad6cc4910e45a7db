/*
 * Contract shared by the click commands: two event-handler-shaped entry points, plus queries for
 * work mode, label, shortcut and checked state.
 */
using System;
using System.Windows.Forms;

namespace EditCommands
{
    public interface IClickCommand
    {
        void Execute(object sender, EventArgs e);

        void Click(object sender, EventArgs e);

        bool CheckWorkMode();

        string DisplayName();

        Shortcut Shortcut();

        bool Checked();
    }
}
