/*
 * Empty interface: it declares no members for implementers.
 */
namespace Priteza.Framework.Document.Thumbnails
{
    public interface IView3DPropertiesControl
    {
    }
}
