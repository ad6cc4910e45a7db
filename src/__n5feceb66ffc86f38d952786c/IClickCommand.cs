using System;
using System.Windows.Forms;

namespace __n5feceb66ffc86f38d952786c
{
    /// <summary>
    /// A command behind a menu item: whether the work mode allows it, its text, shortcut and check state, and the
    /// run (named d, Execute or Click by its callers; all three run it).
    /// </summary>
    public interface IClickCommand
    {
        void d(object sender, EventArgs e);

        void Execute(object sender, EventArgs e);

        void Click(object sender, EventArgs e);

        bool CheckWorkMode();

        string DisplayName();

        Shortcut Shortcut();

        bool Checked();
    }
}
