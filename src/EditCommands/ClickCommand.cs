/*
 * Base class for click-driven edit commands. Click and Execute both check the work mode, run the
 * subclass's Run and then flush changes with ChangeManager.PerformUpdate. By default a command has
 * no shortcut, is unchecked and uses its type name as display text.
 */
using System;
using System.Windows.Forms;
using Priteza.Framework;
using Priteza.Framework.ModuleCommunications;
using Priteza.Framework.UI;

namespace EditCommands
{
    public abstract class ClickCommand : IClickCommand
    {
        public void Click(object sender, EventArgs e)
        {
            Execute(sender, e);
        }

        public void Execute(object sender, EventArgs e)
        {
            // A failed check skips both Run and the change update.
            if (!CheckWorkMode())
                return;
            Run();
            ChangeManager.PerformUpdate();
        }

        protected abstract void Run();

        public virtual bool CheckWorkMode()
        {
            return IsEditingAllowed();
        }

        public virtual string DisplayName()
        {
            return GetType().Name;
        }

        public virtual Shortcut Shortcut()
        {
            return System.Windows.Forms.Shortcut.None;
        }

        public virtual bool Checked()
        {
            return false;
        }

        public static bool IsEditingAllowed()
        {
            WorkModes mode = Get.UIManager.WorkMode;
            // Editing needs an open document, no consultation mode, and a mode other than viewer
            // or furniture view-only.
            return Get.Document != null && !Get.UIManager.ConsultationMode && mode != WorkModes.Viewer && mode != WorkModes.FurnitureViewOnlyMode;
        }
    }
}
