namespace Priteza.View3D.Import
{
    /// <summary>The import module's settings holders.</summary>
    public static class Properties
    {
        public static ImportSettings ImportSettings { get; } = new ImportSettings();
    }
}
