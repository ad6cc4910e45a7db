/*
 * Allows an avatar for room objects and murals, except billboards, and only while editing is
 * allowed.
 */
using Priteza.Datamodel.Architect;
using Priteza.Datamodel.Architect.Murals;

namespace EditCommands
{
    public static class SurfaceRule
    {
        public static bool CanAddAvatar(object placedItem)
        {
            return (placedItem is RoomObject || placedItem is Mural) && !(placedItem is Billboard) && ClickCommand.IsEditingAllowed();
        }
    }
}
