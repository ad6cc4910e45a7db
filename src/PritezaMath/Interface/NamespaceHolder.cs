/*
 * An empty class with no members; it only gives this namespace a declared type.
 */
namespace PritezaMath.Interface
{
    internal static class NamespaceHolder
    {
    }
}
