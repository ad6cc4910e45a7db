using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;

namespace __n5feceb66ffc86f38d952786c
{
    public static class ShowerDrainRule
    {
        /// <summary>The mural belongs to a shower drain system and may be changed in the current work mode.</summary>
        public static bool CheckWorkMode(Mural mural)
        {
            return mural?.Group is ShowerDrainGroup && ClickCommand.IsEditingAllowed();
        }
    }
}
