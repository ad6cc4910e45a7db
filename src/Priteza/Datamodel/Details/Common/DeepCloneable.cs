/*
 * Interface for types that return a deep copy of themselves as an object.
 */
namespace Priteza.Datamodel.Details.Common
{
    public interface DeepCloneable
    {
        object DeepClone();
    }
}
