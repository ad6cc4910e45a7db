namespace Priteza.View3D.Import
{
    /// <summary>The import dialog's settings: the last file and the keep-proportions choice, kept for the session.</summary>
    public class ImportSettings
    {
        public string LastFileName { get; set; } = string.Empty;

        public bool KeepProportions { get; set; } = true;
    }
}
