/*
 * Keeps one shared, settable slot for the object currently being transformed.
 */
namespace Priteza.Framework.UI.Tools
{
    public static class ToolManager
    {
        public static object CurrentTransformedObject { get; set; }
    }
}
