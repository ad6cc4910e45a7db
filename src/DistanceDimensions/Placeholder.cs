/*
 * Declares an empty ModuleHandler subclass whose constructor only calls the base constructor.
 */
namespace DistanceDimensions
{
    public class Placeholder : ModuleHandler
    {
        public Placeholder() : base() { }
    }
}
