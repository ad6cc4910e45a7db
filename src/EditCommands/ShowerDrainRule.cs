/*
 * True when the mural belongs to a shower drain group and editing is allowed. A null mural gives
 * false.
 */
using Priteza.Datamodel.Architect.GroupObjects;
using Priteza.Datamodel.Architect.Murals;

namespace EditCommands
{
    public static class ShowerDrainRule
    {
        public static bool CheckWorkMode(Mural mural)
        {
            return mural?.Group is ShowerDrainGroup && ClickCommand.IsEditingAllowed();
        }
    }
}
