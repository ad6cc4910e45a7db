using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;

namespace __n5feceb66ffc86f38d952786c
{
    public static class SurfaceRule
    {
        public static bool CanAddAvatar(object placedItem)
        {
            return (placedItem is RoomObject || placedItem is Mural) && !(placedItem is Billboard) && ClickCommand.IsEditingAllowed();
        }
    }
}
