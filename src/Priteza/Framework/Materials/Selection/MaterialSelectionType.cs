namespace Priteza.Framework.Materials.Selection
{
    /// <summary>Whether a material selection means every use of the material in the object or only the selected one.</summary>
    public enum MaterialSelectionType
    {
        ALL,
        SELECTED
    }
}
