/*
 * Side panel modes; None is 0 and thus the enum's default value.
 */
namespace Priteza.Framework.UI
{
    public enum SidePanelWorkModes
    {
        None,
        Catalog,
        Properties,
        Layers
    }
}
