namespace Priteza.View3D.VRML.Library.Files
{
    /// <summary>How a VRML file is written: indented, without formatting, or gzip-compressed (.wrz).</summary>
    public enum FileFormat
    {
        WithFormatting,
        WithoutFormatting,
        Compressed
    }
}
