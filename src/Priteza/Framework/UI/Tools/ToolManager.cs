namespace Priteza.Framework.UI.Tools
{
    /// <summary>The state the 3D view's tools share with the rest of the program.</summary>
    public static class ToolManager
    {
        /// <summary>The element a tool is moving at the moment (null when none): the views show it in its tool's preview only.</summary>
        public static object CurrentTransformedObject { get; set; }
    }
}
