/*
 * Builds one-based viewpoint names, so index 0 gives "Viewpoint 1".
 */
namespace Priteza.Framework.ObjectShells
{
    public static class ViewpointShell
    {
        public static string GetName(int index)
        {
            return "Viewpoint " + (index + 1);
        }
    }
}
