using Priteza.Datamodel.Architect.Connectors;
using Priteza.Datamodel.Architect.Murals;

namespace __n5feceb66ffc86f38d952786c
{
    public static class CornerConnectorRule
    {
        public static bool CheckWorkMode(Mural mural)
        {
            return mural?.Connector is CornerConnector && ClickCommand.IsEditingAllowed();
        }
    }
}
