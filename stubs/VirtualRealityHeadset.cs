// Stands in for the virtual reality headset and its runtime behind "Open VR": there is no such device here,
// so opening it says so and reports that nothing was opened.
using Priteza.Framework.UI;

namespace App.RoomEditor
{
    internal partial class View3DModule
    {
        private static object OpenVR(object[] args)
        {
            PritezaMessageBox.Show("No virtual reality headset is available on this computer.", PritezaMessageBoxTypes.Information);
            return false;
        }
    }
}
