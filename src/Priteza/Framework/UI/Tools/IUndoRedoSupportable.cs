/*
 * Declares an interface with no members for implementers to satisfy.
 */
namespace Priteza.Framework.UI.Tools
{
    public interface IUndoRedoSupportable
    {
    }
}
