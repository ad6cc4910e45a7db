/*
 * Three format choices: with formatting, without formatting, and compressed.
 */
namespace Priteza.View3D.VRML.Library.Files
{
    public enum FileFormat
    {
        WithFormatting,
        WithoutFormatting,
        Compressed
    }
}
