/*
 * Declares an interface with no members for implementers to satisfy.
 */
using System.Windows.Forms;

namespace Priteza.Framework.UI.Tools
{
    public interface ITool
    {
    }
}
