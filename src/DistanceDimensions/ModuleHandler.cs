/*
 * Declares an empty abstract class with no members.
 */
namespace DistanceDimensions
{
    public abstract class ModuleHandler
    {
    }
}
