/*
 * Five work mode categories; General is 0, the default value.
 */
namespace Priteza.Framework.UI
{
    public enum WorkModeCategory
    {
        General,
        Sanitary,
        Tiling,
        Construction,
        Lights
    }
}
