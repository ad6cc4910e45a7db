using App.RoomEditor;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.ModuleCommunications;

namespace EditCommands
{
    public static class ShowerDrainHelper
    {
        public static void __n5feceb66ffc86f38d952786c(ShowerDrainGroup group)
        {
            if (group != null && PropertiesDialog.Edit("Shower drain system properties", group.GetProperties(), group))
                ChangeManager.PerformUpdate();
        }
    }
}
