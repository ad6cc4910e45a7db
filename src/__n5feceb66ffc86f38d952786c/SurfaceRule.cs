using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;
using Priteza.Datamodel.Priteza.Datamodel.Architect;

namespace __n5feceb66ffc86f38d952786c
{
    /// <summary>Rules about what can be put on a surface or element.</summary>
    public static class SurfaceRule
    {
        /// <summary>An avatar (a person's cut-out) can be put beside a room object or a mural, not beside another avatar.</summary>
        public static bool CanAddAvatar(object placedItem)
        {
            return (placedItem is RoomObject || placedItem is Mural) && !(placedItem is Billboard) && ClickCommand.IsEditingAllowed();
        }
    }
}
