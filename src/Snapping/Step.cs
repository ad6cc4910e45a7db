/*
 * Declares three internal steps, Begin, Middle and Finish, valued 0 to 2.
 */
namespace Snapping
{
    internal enum Step
    {
        Begin, Middle, Finish
    }
}
