namespace Priteza.Framework.UI
{
    /// <summary>What the side panel shows.</summary>
    public enum SidePanelWorkModes
    {
        None,
        Catalog,
        Properties,
        Layers
    }
}
