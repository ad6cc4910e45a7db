/*
 * Allows corner-connector commands only for a mural attached by a CornerConnector while editing is
 * allowed; a null mural gives false.
 */
using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;

namespace EditCommands
{
    public static class CornerConnectorRule
    {
        public static bool CheckWorkMode(Mural mural)
        {
            return mural?.Connector is CornerConnector && ClickCommand.IsEditingAllowed();
        }
    }
}
