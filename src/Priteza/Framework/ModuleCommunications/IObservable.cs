/*
 * Marker interface with no members.
 */
namespace Priteza.Framework.ModuleCommunications
{
    public interface IObservable
    {
    }
}
