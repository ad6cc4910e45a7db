/*
 * Declares an internal interface with one parameterless Validate method.
 */
namespace Selection
{
    internal interface IReadyCheck
    {
        void Validate();
    }
}
