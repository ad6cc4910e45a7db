namespace Priteza.Utility.Exceptions
{
    /// <summary>Keeps this namespace, which PickableView.4.cs names in its usings, in existence; it holds no types yet.</summary>
    internal static class NamespaceAnchor
    {
    }
}
