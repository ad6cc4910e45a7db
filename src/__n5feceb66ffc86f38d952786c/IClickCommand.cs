using System;
using System.Windows.Forms;

namespace __n5feceb66ffc86f38d952786c
{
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
