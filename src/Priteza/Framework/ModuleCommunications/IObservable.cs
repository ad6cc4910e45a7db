namespace Priteza.Framework.ModuleCommunications
{
    /// <summary>Marks a view that follows the document's changes through a <see cref="ViewUpdator"/>.</summary>
    public interface IObservable
    {
    }
}
