/*
 * Chooses whether a copy keeps or replaces files already at the target.
 */
namespace Priteza.Framework.Util.FileUtils
{
    public enum ExistingFilesBehavior
    {
        Skip,
        Overwrite
    }
}
