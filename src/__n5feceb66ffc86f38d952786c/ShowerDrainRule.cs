using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;

namespace __n5feceb66ffc86f38d952786c
{
    public static class ShowerDrainRule
    {
        public static bool CheckWorkMode(Mural mural)
        {
            return mural?.Group is ShowerDrainGroup && ClickCommand.IsEditingAllowed();
        }
    }
}
