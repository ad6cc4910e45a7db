/*
 * Scope of a material selection: every item, or only the selected ones.
 */
namespace Priteza.Framework.Materials.Selection
{
    public enum MaterialSelectionType
    {
        ALL,
        SELECTED
    }
}
