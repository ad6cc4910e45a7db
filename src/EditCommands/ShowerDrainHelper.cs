/*
 * Opens the properties dialog for a shower drain group and runs the pending update only when Edit
 * returns true. A null group is ignored.
 */
using App.RoomEditor;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public static class ShowerDrainHelper
    {
        public static void EditProperties(ShowerDrainGroup group)
        {
            if (group != null && PropertiesDialog.Edit("Shower drain system properties", group.GetProperties(), group))
                ChangeManager.PerformUpdate();
        }
    }
}
