/*
 * Defines update trigger kinds, manual or timer, and an empty provider interface.
 */
using System.Windows.Controls;

namespace WPFControls.Utils.Debugging
{
    public enum UpdateInitiateType
    {
        Manual,
        Timer,
    }

    public interface IDebugProvider
    {
    }
}
