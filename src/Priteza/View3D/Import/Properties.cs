/*
 * One shared ImportSettings object, created when this class is first used.
 */
namespace Priteza.View3D.Import
{
    public static class Properties
    {
        public static ImportSettings ImportSettings { get; } = new ImportSettings();
    }
}
