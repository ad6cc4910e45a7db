namespace Priteza.Framework.UI
{
    /// <summary>The group a work mode belongs to (what the views draw in it).</summary>
    public enum WorkModeCategory
    {
        General,
        Sanitary,
        Tiling,
        Construction,
        Lights
    }
}
