using App.RoomEditor;
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Framework.ModuleCommunications;

namespace __n5feceb66ffc86f38d952786c
{
    /// <summary>The shower drain system's properties dialog.</summary>
    public static class ShowerDrainHelper
    {
        /// <summary>Shows the drain group's properties (size and offsets); on OK the group is rebuilt in the views.</summary>
        public static void __n5feceb66ffc86f38d952786c(ShowerDrainGroup group)
        {
            if (group != null && PropertiesDialog.Edit("Shower drain system properties", group.GetProperties(), group))
                ChangeManager.PerformUpdate();
        }
    }
}
