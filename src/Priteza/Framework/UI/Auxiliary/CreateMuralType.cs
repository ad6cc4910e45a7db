/*
 * Declares an enumeration with no members, so only zero exists.
 */
namespace Priteza.Framework.UI.Auxiliary
{
    public enum CreateMuralType
    {
    }
}
