namespace Priteza.Framework.UI
{
    /// <summary>Marks a view in which the user picks document elements.</summary>
    public interface IPickableProvider
    {
    }
}
