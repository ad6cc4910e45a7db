namespace Priteza.Framework.ObjectShells
{
    /// <summary>The names the user interface gives to the user's own viewpoints.</summary>
    public static class ViewpointShell
    {
        /// <summary>The default name of the user's viewpoint number <paramref name="index"/> (0 gives "Viewpoint 1").</summary>
        public static string GetName(int index)
        {
            return "Viewpoint " + (index + 1);
        }
    }
}
