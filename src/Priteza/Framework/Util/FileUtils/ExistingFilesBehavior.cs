namespace Priteza.Framework.Util.FileUtils
{
    /// <summary>What a copy does with files that already exist in the target.</summary>
    public enum ExistingFilesBehavior
    {
        Skip,
        Overwrite
    }
}
