/*
 * One shared object holding the last WRL file path and a file format, with formatting by default.
 */
using Priteza.View3D.VRML.Library.Files;

namespace Priteza.View3D.VRML.Properties
{
    public class Settings
    {
        public static Settings Default { get; } = new Settings();

        public string LastPathOfWRLFile { get; set; }

        public FileFormat FileFormat { get; set; } = FileFormat.WithFormatting;
    }
}
