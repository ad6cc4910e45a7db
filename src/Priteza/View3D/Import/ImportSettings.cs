/*
 * Last file name, starting empty, and a keep-proportions flag, starting true.
 */
namespace Priteza.View3D.Import
{
    public class ImportSettings
    {
        public string LastFileName { get; set; } = string.Empty;

        public bool KeepProportions { get; set; } = true;
    }
}
